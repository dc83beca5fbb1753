/*
 * Drives a dropdown channel chooser. A click toggles opening or closing, which tweens two
 * background transforms in y, and Update then reveals or hides the choose buttons one at a time as
 * the scale passes each step. PuckerOn and PuckerOff only start a move, and Update finishes it
 * through the shared opened_count, step_target, pucker and action. Reset snaps back to closed
 * without tweening.
 */
using UnityEngine;

public class ChannelChoosePop : MonoBehaviour
{
	public GameObject[] chooseButton;
    public Transform scale_backgroud;
    public Transform scale_backgroud_back;
    public float init_scale;
    public UILabel currentChannelText;
    
    /// <summary>
    /// True while opening and false while closing; OnClick reads it to start the opposite move, so
    /// a click during a move reverses it.
    /// </summary>
    private bool pucker;
    /// <summary>
    /// Lets Update compare the scale with step_target; cleared when closing reaches zero open
    /// buttons or an opening check finds every button already counted.
    /// </summary>
    private bool action;
    private int opened_count;
    private float step_target;
    
	private void OnClick()
    {
        if(pucker)
        {
            PuckerOff();
        }
        else
        {
            PuckerOn();
        }
	}
    
    public void DisbleButtons()
    {
        for (int i = 0; i < chooseButton.Length; i++ )
        {
            chooseButton[i].SetActiveRecursively(false);
        }
    }
    
    private void ScaleMove(int id)
    {
        Vector3 target = scale_backgroud.localScale;
        // Only y changes; x and z keep the background's current scale, and both transforms get the
        // same target.
        target.y = GetStepTarget(id);
        UITweener tween = TweenScale.Begin(scale_backgroud.gameObject, 0.2f, target);
        tween.method = UITweener.Method.Linear;
        tween = TweenScale.Begin(scale_backgroud_back.gameObject, 0.2f, target);
        tween.method = UITweener.Method.Linear;
    }
    
    public void PuckerOn()
    {
        if (opened_count < chooseButton.Length)
        {
            pucker = true;
            action = true;
            ScaleMove(chooseButton.Length);
            // Threshold for the next reveal: with init_scale 30 and none open, the tween heads for
            // 30 × (Length + 1), and button 0 appears once the scale reaches 60.
            SetStepTarget(opened_count + 1);
        }
    }
    
    public void PuckerOff()
    {
        if (opened_count > 0)
        {
            pucker = false;
            action = true;
            opened_count--;
            chooseButton[opened_count].SetActiveRecursively(false);
            SetStepTarget(opened_count);
            ScaleMove(0);
        }
    }
    
    public void Reset()
    {
        DisbleButtons();
        Vector3 target = scale_backgroud.localScale;
        target.y = GetStepTarget(0);
        scale_backgroud.localScale = target;
        scale_backgroud_back.localScale = target;
        pucker = false;
        action = false;
        opened_count = 0;
        step_target = 0;
    }
    
    private float GetStepTarget(int id)
    {
        return init_scale * (id + 1);
    }
    
    private void SetStepTarget(int id)
    {
        step_target = GetStepTarget(id);
    }
    
    private void Update()
    {
        if (action)
        {
            Vector3 now = scale_backgroud.localScale;
            if(pucker)
            {
                if (now.y >= step_target)
                {
                    if (opened_count < chooseButton.Length)
                    {
                        opened_count++;
                        SetStepTarget(opened_count + 1);
                    }
                    else
                    {
                        action = false;  
                    }
                    chooseButton[opened_count - 1].SetActiveRecursively(true);  
                }
            }
            else
            {
                if(now.y <= step_target )
                {
                    if(opened_count > 0)
                    {
                        opened_count--;
                        chooseButton[opened_count].SetActiveRecursively(false);  
                        SetStepTarget(opened_count);
                    }
                    else
                    {
                        action = false;  
                    }
                }  
            }
        }
    }
    
    public void SetCurrentText(string text)
    {
    	currentChannelText.text = currentChannelText.font.WrapText(text, 5, false, true);	
    }
}
