/// <summary>
/// Holds one under-attack reaction: an action name with a move speed and a fly name with a fly
/// speed. Each value is a public field, also exposed through a plain pass-through property that
/// reads and writes that same field, with no validation or conversion.
/// </summary>
public class ModelUnderAttack : ModelBase
{
    public string m_sAction_Name;                      
    public float m_fMove_Speed;                       
    public string m_sFly_Name;                         
    public float m_fFly_Speed;                        

    public string Action_Name
    {
        get { return m_sAction_Name; }
        set { m_sAction_Name = value; }
    }

    public float Move_Speed
    {
        get { return m_fMove_Speed; }
        set { m_fMove_Speed = value; }
    }

    public string Fly_Name
    {
        get { return m_sFly_Name; }
        set { m_sFly_Name = value; }
    }

    public float Fly_Speed
    {
        get { return m_fFly_Speed; }
        set { m_fFly_Speed = value; }
    }
}
