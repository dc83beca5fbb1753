/*
 * Runs at startup. It copies optional OK, error-title and error-message strings from a text asset
 * into PluginTool, then initializes PluginTool and stops if that fails. The opening movie plays
 * only on the first launch. Finally it loads either the login scene named by the platform or scene
 * index 1.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayMovie : MonoBehaviour
{
    public TextAsset pluginToolText;
    // Use this for initialization
    void Start()
    {
        if (pluginToolText!=null)
        {
            ByteReader reader=new ByteReader(pluginToolText);
            Dictionary<string,string> map=reader.ReadDictionary();
            if (map!=null&&map.Count>0)
            {
                string tempStr=string.Empty;
                // A missing key leaves PluginTool's current value unchanged.
                if (map.TryGetValue("OKLabel",out tempStr))
                {
                    PluginTool.Instance.okLabel=tempStr;
                }
                string errorTitle=string.Empty;
                if (map.TryGetValue("ErrorLabel",out errorTitle))
                {
                    PluginTool.Instance.errorTitle=errorTitle;
                }
                // Index 0 holds an empty placeholder, so entry n matches key ErrorInfoStringn.
                // Keys are read from 1 upward and reading stops at the first gap: keys 1, 2 and 4
                // give the placeholder plus two entries.
                List<string> errorInfoelist=new List<string>();
                errorInfoelist.Add(string.Empty);
                int curIndex=1;
                while (true)
                {
                    string tempErrorStr=null;
                    if (map.TryGetValue("ErrorInfoString"+curIndex.ToString(),out tempErrorStr))
                    {
                        curIndex++;
                        errorInfoelist.Add(tempErrorStr);
                    }
                    else
                    {
                        break;
                    }
                }
                PluginTool.Instance.errorInfos=errorInfoelist.ToArray();
            }
        }
        if (!PluginTool.Instance.Init())
        {
            return;
        }
        bool isFirstPlay=true;
        // The "movie" key is written and saved before playback starts, so the movie is skipped on
        // the next launch even if this one is interrupted.
        if (PlayerPrefs.HasKey("movie"))
        {
            isFirstPlay=false;
        }
        else
        {
            PlayerPrefs.SetInt("movie",1);
            PlayerPrefs.Save();
        }
        if (isFirstPlay)
        {
            Handheld.PlayFullScreenMovie("Movie/openning.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        if (PlatformLogicManager.SharedManager().CallGetProperty<bool>("IsNeedLoginScene"))
        {
            Application.LoadLevel(PlatformLogicManager.SharedManager().CallGetProperty<string>("LoginSceneName"));
        }
        else
        {
            // Build index 1 is loaded when the platform does not ask for a login scene.
            Application.LoadLevel(1);
        }
    }
}
