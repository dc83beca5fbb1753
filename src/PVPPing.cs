/*
 * Builds the ping label shown for PVP players and writes it into seat or player UI labels.
 * PingTime picks one of three text entries by latency and reorders the words into "first time
 * (second)". The changeText overloads apply that label to seats or players matched by role id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class PVPPing
{
    public static string PingTime(int time)
    {
        string text = CDataMgr.GetText(52) + " " + time;
        text = FormatPingText(text);
        // The thresholds are under 80 for text 52, 80 to 199 for text 53, and 200 or more for text
        // 54.
        if (time < 80)
        {
            text = CDataMgr.GetText(52) + " " + time;
            text = FormatPingText(text);
        }
        else if (time < 200)
        {
            text = CDataMgr.GetText(53) + " " + time;
            text = FormatPingText(text);
        }
        else
        {
            text = CDataMgr.GetText(54) + " " + time;
            text = FormatPingText(text);
        }
        return text;
    }

    /// <summary>
    /// Any seat whose ping label is still empty also gets this time, so empty seats show a value
    /// until their own role's ping arrives. The seat whose RoleId matches is always overwritten.
    /// </summary>
    public static void changeText(RoomSeatControl[] CRoomSeats, long roleid, int time)
    {
        for (int i = 0; i < CRoomSeats.Length; i++)
        {
            if (CRoomSeats[i] != null && CRoomSeats[i].UIPing.text == String.Empty)
            {
                CRoomSeats[i].UIPing.text = PingTime(time);
            }
            if (CRoomSeats[i] != null && CRoomSeats[i].RoleId == roleid)
            {
                CRoomSeats[i].UIPing.text = PingTime(time);
            }
        }
    }

    /// <summary>
    /// Same behaviour as the RoomSeatControl overload, for RoomSeatController seats.
    /// </summary>
    public static void changeText(RoomSeatController[] CRoomSeats, long roleid, int time)
    {
        for (int i = 0; i < CRoomSeats.Length; i++)
        {
            if (CRoomSeats[i] != null && CRoomSeats[i].UIPing.text == String.Empty)
            {
                CRoomSeats[i].UIPing.text = PingTime(time);
            }
            if (CRoomSeats[i] != null && CRoomSeats[i].RoleId == roleid)
            {
                CRoomSeats[i].UIPing.text = PingTime(time);
            }
        }
    }

    /// <summary>
    /// Only players with attributes and a matching role_id are updated, and empty labels are left
    /// alone.
    /// </summary>
    public static void changeText(List<PVPRoomPlayer> pvpPlayers, long roleid, int time)
    {
        foreach (PVPRoomPlayer ply in pvpPlayers)
        {
            if (ply.m_Attr != null && ply.m_Attr.role_id == roleid)
            {
                ply.m_LabelPing.text = PingTime(time);
            }
        }
    }

    /// <summary>
    /// Needs at least three space-separated words, so the text entry itself must contain a space.
    /// For example, "A B" with time 45 becomes "A B 45" and then "A 45 (B)". Any words after the
    /// third are dropped.
    /// </summary>
    static private string FormatPingText(string sourceString)
    {
        string[] words = sourceString.Split(' ');
        StringBuilder sb = new StringBuilder();
        sb.Append(words[0]);
        sb.Append(" ");
        sb.Append(words[2]);
        sb.Append(" ");
        sb.Append("(");
        sb.Append(words[1]);
        sb.Append(")");
        return sb.ToString();

    }
}
