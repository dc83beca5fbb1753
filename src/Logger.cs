/*
 * Writes log lines to c:/log.txt. When enabled, the file is opened and prefixed with the server
 * time; when disabled, both WriteLine and Close do nothing.
 */
using System.IO;

public class Logger
{
	private StreamWriter mSW;
	private FileStream mFile;
	public Logger(bool enable)
	{
		if(enable)
		{
			if(null == mSW)
			{
				// FileMode.Create replaces any existing log file.
				mFile = new FileStream("c:/log.txt", FileMode.Create);
				mSW = new StreamWriter(mFile);
			}

			mSW.Write("time:" + Client.GetServerTimeMills() + " ");
		}
	}

	public void WriteLine(string line)
	{
		if(null != mSW)
			mSW.WriteLine(line);
	}

	public void Close()
	{
		if(null != mSW)
			mSW.Close();
		if(null != mFile)
			mFile.Close();
	}
}
