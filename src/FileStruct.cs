/// <summary>
/// One line of the server's version list: the file's MD5 and its size in bytes.
/// </summary>
public class FileStruct
{
    public string Md5;
    public int Size;
}
