/// <summary>
/// Wraps one table row. InitDB binds a row either by id, returning false when the id is not found,
/// or directly. GetData then reads cells by column index; the typed version logs a warning and
/// returns WDBData.createInstance&lt;T&gt;() for a null cell.
/// </summary>
public class DBProtoBase
{
    protected WDBSheetLine lineData;

    public DBProtoBase() 
    {
        
    }

    public bool InitDB(int id, WDBData data)
    {
        lineData = data.GetData(id);

        return !(lineData == null);
    }

    public void InitDB(WDBSheetLine line_data)
    {
        lineData = line_data;
    }
    
	public void UnInitDB()
	{
		lineData = null;
	}
	
    public object GetData(int field)
    {
        return lineData.GetData(field);
    }

    public T GetData<T>(int field)
    {
        object data = lineData.GetData(field);

        if (data == null)
        {
            UnityEngine.Debug.LogWarning("lineData.GetData:" + field + " error!");
            return WDBData.createInstance<T>();
        }

        return (T)data;
    }
}
