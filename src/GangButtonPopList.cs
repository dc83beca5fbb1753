/*
 * Animates a drop-down of choice buttons. The background grows or shrinks with a linear 0.2 s
 * scale tween, and Update reveals or hides one button each time the background's y scale passes
 * the next multiple of init_scale. pucker is the direction, action tells Update to watch the
 * scale, and opened_count is how many buttons are shown. Reset snaps the list closed without
 * animation.
 */
using UnityEngine;

public class GangButtonPopList : MonoBehaviour
{
    public GameObject[] chooseButton;

    public Transform scale_backgroud;
    public Transform scale_backgroud_back;
    public float init_scale;

    public UILabel selectedLabelText;

    private bool pucker = false;
    private bool action = false;
    private int opened_count = 0;
    private float step_target = 0f;

    void OnClick()
    {
        if (pucker)
        {
            PuckerOff();
        }
        else
        {
            PuckerOn();
        }
    }

    /// <summary>
    /// When opening three buttons with init_scale 10, the first button shows when y reaches 10, the
    /// second at 20 and the third at 30.
    /// </summary>
    void Update()
    {
        if (action)
        {
            Vector3 scale = scale_backgroud.localScale;

            if (pucker)
            {
                if (scale.y >= step_target)
                {
                    if (opened_count < chooseButton.Length)
                    {
                        ++opened_count;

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
                // Closing from three open buttons: PuckerOff hides button 2 at once and sets the
                // target to 20, buttons 1 and 0 go at y 20 and 10, and at 0 the watch stops.
                if (scale.y <= step_target)
                {
                    if (opened_count > 0)
                    {
                        --opened_count;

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

    public void DisbleButtons()
    {
        for (int i = 0; i < chooseButton.Length; i++)
        {
            chooseButton[i].SetActiveRecursively(false);
        }
    }

    private void ScaleMove(int id)
    {
        Vector3 scale = scale_backgroud.localScale;

        scale.y = GetStepTarget(id);
        TweenScale.Begin(scale_backgroud.gameObject, 0.2f, scale).method = UITweener.Method.Linear;
        TweenScale.Begin(scale_backgroud_back.gameObject, 0.2f, scale).method = UITweener.Method.Linear;
    }

    /// <summary>
    /// Does nothing once every button is open, and pucker then stays as it is.
    /// </summary>
    public void PuckerOn()
    {
        if (opened_count < chooseButton.Length)
        {
            pucker = true;
            action = true;
            ScaleMove(chooseButton.Length);
            SetStepTarget(opened_count + 1);
        }
    }

    public void PuckerOff()
    {
        if (opened_count > 0)
        {
            pucker = false;
            action = true;

            --opened_count;
            chooseButton[opened_count].SetActiveRecursively(false);
            SetStepTarget(opened_count);
            ScaleMove(0);
        }
    }

    public void Reset()
    {
        DisbleButtons();

        Vector3 scale = scale_backgroud.localScale;
        scale.y = GetStepTarget(0);
        scale_backgroud.localScale = scale;
        scale_backgroud_back.localScale = scale;
        pucker = false;
        action = false;
        opened_count = 0;
        step_target = 0f;
    }

    private float GetStepTarget(int id)
    {
        // Height for id buttons: 3 buttons with init_scale 10 give 30.
        return init_scale * id;
    }

    private void SetStepTarget(int id)
    {
        step_target = GetStepTarget(id);
    }

    public void SetCurrentText(string text)
    {
        selectedLabelText.text = text;
    }
}
