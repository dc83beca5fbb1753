/*
 * Shows one prayer record as a formatted line that combines how long ago the prayer happened with
 * the praying member's name.
 */
using UnityEngine;

public class GangPrayInfoController : MonoBehaviour
{
    public UILabel lbl;
    private void Awake()
    {
    }

    public void SetData(string Name, int PrayTime)
    {
        string tmpTime = string.Empty;
      
        long now = Client.GetServerTimeMills() / 1000;
        // PrayTime is compared in seconds with the server time, so 90 seconds yields 0 days, 0
        // hours and 1 minute, and anything under 60 seconds still reads as 1 minute.
        long tmp = now - PrayTime;
        long Days = tmp / (60 * 60 * 24);
        if (Days <= 0)
        {
            long Hours = tmp / 3600;
            if (Hours <= 0)
            {
                long minitus = tmp / 60;
                if (minitus <= 0)
                {
                    tmpTime = "1" + CDataMgr.GetText(9026);
                }
                else
                {
                    tmpTime = minitus.ToString() + CDataMgr.GetText(9026);
                }
            }
            else
            {
                tmpTime = Hours.ToString() + CDataMgr.GetText(9025);
            }
        }
        else
        {
            tmpTime = Days.ToString() + CDataMgr.GetText(9024);
        }
        // Text 8239 receives the elapsed time as argument 0 and the name as argument 1.
        lbl.text = string.Format(CDataMgr.GetText(8239), tmpTime, Name); 
    }
}
