/*
 * Shows one fairy's training screen: quality-colored name, title and quality labels, each
 * attribute against its cap, and, after a cultivation result, the pending change for each
 * attribute. It reads the fairy from Client.FairyMgr on enable and again each time the client
 * raises FairyDataUPdate, which it listens to only while enabled. Refresh(bool, CFairy) switches
 * between two states. The saved state shows current values with the Cultivate and Rule buttons.
 * The pending state shows signed differences with the Save and Cancel buttons. With no fairy,
 * OnChangeToCultimate returns to the Cultivate button state and clears the difference labels.
 */
using net_protocol;
using System;
using UnityEngine;

public class CultivateFairyUI : MonoBehaviour
{
    /// <summary>
    /// Red marks an attribute the cultivation result would lower; green marks a gain or no change.
    /// </summary>
    private readonly static Color REDCOLOR = new Color(1, 0, 0, 1);
    private readonly static Color GREENCOLOR = new Color(0.43f, 1.0f, 0.125f, 1);
	
	public UILabel FairyNameLabel;
	public UILabel FairyTitleLabel;
	public UILabel FairyDesc;
    public UILabel FairyQualityLbl;
	public UILabel OrginalAttr_Strength;
	public UILabel OrginalAttr_Intelligence;
	public UILabel OrginalAttr_Stunt;

    public UILabel newAttr_Strength;
    public UILabel newAttr_Intelligence;
    public UILabel newAttr_Stunt;

	public GameObject CultivateBtn;
    public GameObject SaveBtn ;
    public GameObject CancelBtn;

    public GameObject Option1Btn;
    public GameObject RuleBtn;
    public FairyQualityRuleController QualityContro;

    /// <summary>
    /// Does nothing when FairyMgr is null, so the labels keep whatever they showed before.
    /// </summary>
    private void Refresh()
    {
        if(Client.FairyMgr != null)
        {
            CFairy Fairy = Client.FairyMgr.GetFairy();

            if(Fairy != null)
            {
                Refresh(true, Fairy);
            }
            else
            {
                OnChangeToCultimate();
            }
        }
    }

    void OnEnable()
    {
        // Subscribes before the first refresh; the matching removal in OnDisable stops a hidden
        // panel from reacting to updates.
        Singleton<Client>.Instance.FairyDataUPdate += OnFairyDataUpdate;

        //init
        if (!CultivateBtn.GetComponent<CultivateBtnControl>().SelectedBtn)
        {
            // When no option is selected yet, this simulates choosing and clicking the first
            // option button so that a default option is in place. DontRequireReceiver avoids an
            // error if the button has no such handler.
            Option1Btn.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
            Option1Btn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        Refresh();
       
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FairyDataUPdate -= OnFairyDataUpdate;
    }

    private void Refresh(bool isSaveResp , CFairy Fairy)
    {
        //1. is valid
        if (Fairy == null)
        {
            OnChangeToCultimate();
            return;
        }

        // Each label is wrapped in the quality color markup and closed with [-], so only that text
        // takes the color.
        string fairyGradeFormat = string.Format("{0}", Fairy.TrainingAttr.FairyQuality);
        FairyQualityLbl.text = string.Format("[{0:s}]{1:s}{2:s}", Fairy.TrainingAttr.FairyQualityColor, fairyGradeFormat, "[-]");
        FairyNameLabel.text = string.Format("[{0:s}]{1:s}{2:s}", Fairy.TrainingAttr.FairyQualityColor, Fairy.Name, "[-]");
        // Builds the Type in parentheses; the extra 0 argument is ignored because the literals
        // have no placeholders.
        string fairyTitleFormat = string.Format("(",0)+Fairy.Type+ string.Format(")",0);
        FairyTitleLabel.text = string.Format("[{0:s}]{1:s}{2:s}", Fairy.TrainingAttr.FairyQualityColor, fairyTitleFormat, "[-]");

        int fairyTotalAttr = Fairy.TrainingAttr.Strength + Fairy.TrainingAttr.Intelligence + Fairy.TrainingAttr.Stunt;
        // The cap is RiseMax times three because each of the three attributes caps at RiseMax. For
        // example, RiseMax 50 with attributes 20, 30 and 10 shows " 60/150".
        FairyDesc.text = string.Format(" {0}/{1}", fairyTotalAttr, Fairy.RiseMax * 3);

        if(isSaveResp)
        {
            newAttr_Strength.text = string.Empty;
            newAttr_Intelligence.text = string.Empty;
            newAttr_Stunt.text = string.Empty;

            OrginalAttr_Strength.text = string.Format("{0}/{1}", Fairy.TrainingAttr.Strength, Fairy.RiseMax);
            OrginalAttr_Intelligence.text = string.Format("{0}/{1}", Fairy.TrainingAttr.Intelligence, Fairy.RiseMax);
            OrginalAttr_Stunt.text = string.Format("{0}/{1}", Fairy.TrainingAttr.Stunt, Fairy.RiseMax);
        }
        else
        {
            // The difference is the cultivated value minus the current one. A gain gets an
            // explicit "+", while a loss already carries its minus sign from {0:d}. For example,
            // 30 to 33 shows "+3", 30 to 27 shows "-3", and no change shows "+0".
            if(Fairy.TrainingAttr.Strength > Fairy.CultivateTrainingAttr.Strength)
            {
                newAttr_Strength.color = CultivateFairyUI.REDCOLOR;
            }
            else
            {
                newAttr_Strength.color = CultivateFairyUI.GREENCOLOR;
                newAttr_Strength.text = "+";
            }
            if(Fairy.TrainingAttr.Intelligence > Fairy.CultivateTrainingAttr.Intelligence)
            {
                newAttr_Intelligence.color = CultivateFairyUI.REDCOLOR;
            }
            else
            {
                newAttr_Intelligence.color = CultivateFairyUI.GREENCOLOR;
                newAttr_Intelligence.text = "+";
            }
            if(Fairy.TrainingAttr.Stunt > Fairy.CultivateTrainingAttr.Stunt)
            {
                newAttr_Stunt.color = CultivateFairyUI.REDCOLOR;
            }
            else
            {
                newAttr_Stunt.color = CultivateFairyUI.GREENCOLOR;
                newAttr_Stunt.text = "+";
            }

            newAttr_Strength.text += string.Format("{0:d}", Fairy.CultivateTrainingAttr.Strength - Fairy.TrainingAttr.Strength);
            newAttr_Intelligence.text += string.Format("{0:d}", Fairy.CultivateTrainingAttr.Intelligence - Fairy.TrainingAttr.Intelligence);
            newAttr_Stunt.text += string.Format("{0:d}", Fairy.CultivateTrainingAttr.Stunt - Fairy.TrainingAttr.Stunt);
        }

        //4. set btns
        SaveBtn.gameObject.SetActiveRecursively(!isSaveResp);
        // Cultivate and Rule show only in the saved state, while Save (set just above) and Cancel
        // show only while a result is pending.
        CultivateBtn.gameObject.SetActiveRecursively(isSaveResp);
        RuleBtn.gameObject.SetActiveRecursively(isSaveResp);
        CancelBtn.gameObject.SetActiveRecursively(!isSaveResp);
    }

    /// <summary>
    /// Ignores the TrainingValue payload and re-reads the fairy. When no fairy exists it leaves the
    /// screen as it was, unlike Refresh(), which resets the buttons.
    /// </summary>
    private void OnFairyDataUpdate(PBSpriteTrainingValue TrainingValue , bool isSaveResp)
    {
       CFairy Fairy = Client.FairyMgr.GetFairy();
       if (Fairy != null)
       {
           Refresh(isSaveResp, Fairy);
       }
    }

    /// <summary>
    /// Sets the same button state as a saved refresh but clears only the difference labels, not the
    /// other labels.
    /// </summary>
    private void OnChangeToCultimate()
    {
        SaveBtn.gameObject.SetActiveRecursively(false);
        CultivateBtn.gameObject.SetActiveRecursively(true);
        RuleBtn.gameObject.SetActiveRecursively(true);
        CancelBtn.gameObject.SetActiveRecursively(false);

        newAttr_Strength.text =  string.Empty;
        newAttr_Intelligence.text = string.Empty;
        newAttr_Stunt.text = string.Empty;
    }
     /// <summary>
     /// Shows the quality rule panel.
     /// </summary>
     private  void OnRuleBtn()
     {
         if (QualityContro.gameObject != null)
         {
             QualityContro.gameObject.SetActiveRecursively(true);
         }
     }
}
