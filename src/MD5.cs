using System.Text;

/// <summary>
/// MD5 of a text (its UTF-8 bytes) as 32 lower-case hex digits.
/// </summary>
public class MD5
{
    public static string Encrypt(string text)
    {
        byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
