using System;
using System.Collections.Generic;

/// <summary>
/// One stage of the GameScene table as BattleManager keeps it: its texts, gate type, items, the
/// battle (map) it belongs to, the stages it opens (Connect), the stage that opens it, and the
/// stars the role has won on it.
/// </summary>
public class GameScene
{
    public int ID;
    public string Name = string.Empty;
    public string Desc = string.Empty;
    public int GateType;
    /// <summary>The BattleType column: the battle map the stage belongs to.</summary>
    public int BattleId;
    public int[] Items = new int[WDB_GameSceneField.MaxItemNum];
    /// <summary>Stage ids that passing this stage opens; may hold 0 placeholders.</summary>
    public int[] OpenScenes;
    /// <summary>The stage whose Connect opens this one; 0 for the first stage.</summary>
    public int PreScene;
    public int Star;

    public void Init(int sceneId)
    {
        ID = sceneId;
        WDBData table = CDataMgr.GameScene;
        WDBSheetLine line = table.GetData(sceneId);
        if (line == null)
        {
            return;
        }
        Name = Text(line, WDB_GameSceneField.Name);
        Desc = Text(line, WDB_GameSceneField.Desc);
        GateType = Number(Text(line, WDB_GameSceneField.GateType));
        BattleId = Number(Text(line, WDB_GameSceneField.BattleType));
        for (int i = 0; i < WDB_GameSceneField.MaxItemNum; ++i)
        {
            Items[i] = Number(Text(line, WDB_GameSceneField.Items[i]));
        }
        OpenScenes = Ids(Text(line, WDB_GameSceneField.Connect));

        for (int i = 0; i < table.GetRecordCount(); ++i)
        {
            WDBSheetLine other = table.GetDataByNumber(i);
            if (other == null)
            {
                continue;
            }
            if (Array.IndexOf(Ids(Text(other, WDB_GameSceneField.Connect)), sceneId) >= 0)
            {
                PreScene = Number(Text(other, WDB_GameSceneField.Id));
                break;
            }
        }
    }

    private static string Text(WDBSheetLine line, int col)
    {
        object value = line.GetData(col);
        return value == null ? string.Empty : value.ToString();
    }

    private static int Number(string text)
    {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }

    /// <summary>The ids of a Connect cell, e.g. "1002,1003".</summary>
    private static int[] Ids(string text)
    {
        List<int> ids = new List<int>();
        foreach (string part in text.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            ids.Add(Number(part.Trim()));
        }
        return ids.ToArray();
    }
}
