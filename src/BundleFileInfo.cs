/*
 * Serializable record pairing a bundle's MD5 string with its FileFrom value; the MD5 property
 * reads and writes the same Md5 field.
 */
using System;

//描述每个Bundle文件的[md5,FileFrom]
[Serializable]
public class BundleFileInfo
{
    public string Md5;
    [NonSerialized]
    private int FileLenth;
    public FileFrom FileFrom;
    public BundleFileInfo()
    {
    }
    
    public void SetInfo(string md5, FileFrom ffrom)
    {
        Md5 = md5;
        FileFrom = ffrom;
    }

    public string MD5
    {
        get { return Md5; }
        set { Md5 = value; }
    }
}
