/*
 * Holds a three-part dotted version number, parses it from text and compares instances part by
 * part. AnalyseVersion splits on dots and fills Main, Sub and Tiny only when exactly three parts
 * appear. The == operator compares all three parts, and > orders by Main, then Sub, then Tiny.
 * ServerlistAnalyse uses AnalyseVersion to read the version attribute of a server list.
 */
using System;

public class GameVersion
{
    public int Main;
    public int Sub;
    public int Tiny;

    /// <summary>
    /// Copies the three parts of another instance, so gam must not be null.
    /// </summary>
    public GameVersion(GameVersion gam)
    {
        this.Main = gam.Main;
        this.Sub = gam.Sub;
        this.Tiny = gam.Tiny;
    }

    public GameVersion()
    {
    }


    public static GameVersion AnalyseVersion(string version)
    {
        GameVersion gameVersion = new GameVersion();
        string[] arrayVersion = version.Split(new char[]
		{
			'.'
		});
        if (arrayVersion.Length == 3)
        {
            gameVersion.Main = Convert.ToInt32(arrayVersion[0]);
            gameVersion.Sub = Convert.ToInt32(arrayVersion[1]);
            gameVersion.Tiny = Convert.ToInt32(arrayVersion[2]);
        }
        return gameVersion;
    }

    public override bool Equals(object obj)
    {
        // Because obj is typed as object, this == binds to reference comparison rather than to the
        // part-by-part operator declared below.
        return this == obj;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return Main.ToString() + "." + Sub.ToString() + "." + Tiny.ToString();
    }

    /// <summary>
    /// The first part that differs decides: 2.1.0 against 1.9.9 returns true on Main alone, and
    /// equal versions fall through every step to false.
    /// </summary>
    public static bool operator >(GameVersion gv0, GameVersion gv1)
    {
        if (gv0.Main > gv1.Main)
        {
            return true;
        }
        else if (gv0.Main < gv1.Main)
        {
            return false;
        }
        //最大版本号相同
        if (gv0.Sub > gv1.Sub)
        {
            return true;
        }
        else if(gv0.Sub < gv1.Sub)
        {
            return false;
        }
        //第二版本号相同
        if (gv0.Tiny > gv1.Tiny)
        {
            return true;
        }
        return false;
    }

    public static bool operator ==(GameVersion gv0, GameVersion gv1)
    {
        // The reference check covers the same object and two nulls; after it, a single null makes
        // the result false before any field is read.
        if (object.ReferenceEquals(gv0, gv1))
        {
            return true;
        }
        if (object.ReferenceEquals(gv0, null) || object.ReferenceEquals(gv1, null))
        {
            return false;
        }
        return gv0.Main == gv1.Main && gv0.Sub == gv1.Sub && gv0.Tiny == gv1.Tiny;
    }

    public static bool operator !=(GameVersion gv0, GameVersion gv1)
    {
        return !(gv0 == gv1);
    }

    public static bool operator <(GameVersion gv0, GameVersion gv1)
    {
		throw new Exception("nerver use this function!");
    }
}
