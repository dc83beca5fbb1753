/*
 * Mirrors a directory tree: the public entry empties or creates the destination, then a private
 * recursive helper copies each level's files and descends into every subdirectory under a matching
 * destination path.
 */
using System.IO;


public class FileCopyUtil
{
    /// <summary>
    /// 文件copy
    /// </summary>
    public static void FileCopy(string srcPath, string desPath)
    {
        DirectoryInfo srcInfo = new DirectoryInfo(srcPath);
        // A missing source returns without touching the destination.
        if (!srcInfo.Exists)
			{
            return;
        }

        DirectoryInfo desInfo = new DirectoryInfo(desPath);
        if (!desInfo.Exists)
			{
            desInfo.Create();
        }
			else
				{
            // Deleting and recreating guarantees an empty target, so CopyTo, which does not
            // overwrite, never meets an existing file.
            desInfo.Delete(true);
            desInfo.Create();
        }

        FileCopy(srcInfo, desPath);
    }

    private static void FileCopy(DirectoryInfo srcInfo, string desPath)
    {
        DirectoryInfo desPathInfo = new DirectoryInfo(desPath);

        if (!desPathInfo.Exists)
			{
            desPathInfo.Create();
        }

        FileInfo[] fileInfos = srcInfo.GetFiles();
        foreach (FileInfo fInfo in fileInfos)
		{
            fInfo.CopyTo(desPath + "/" + fInfo.Name);
        }

        DirectoryInfo[] dirInfos = srcInfo.GetDirectories();
        foreach (DirectoryInfo dirInfo in dirInfos)
			{
            FileCopy(dirInfo, desPath + "/" + dirInfo.Name);
        }
    }

}
