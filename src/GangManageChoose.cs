/*
 * Works as a dropdown: clicking this object toggles the option buttons, and choosing an option
 * copies that option's label text, sprite and image-button sprites onto this object and then
 * collapses the list. The pucker flag records whether the options are shown and is reapplied on
 * each enable, so the state holds across deactivation.
 */
using UnityEngine;

public class GangManageChoose : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // The default choice is option 2 with the list collapsed; Start runs after the first
        // OnEnable, which shows the options because pucker starts true.
        SetData(2);
        PuckerOff();
	}
	
    void  OnEnable()
    {
        if (pucker)
            PuckerOnInternal();
        else
            PuckerOffInternal();
    }
    
    public  void    OnExistClick()
    {
        
        Debug.Log("OnExistClick");
        
        SetData(0);
        PuckerOff();
    }
    
    public  void    OnOtherClick()
    {
        
        Debug.Log("OnOtherClick");
        
        SetData(1);
        PuckerOff();
    }
    
    public  void    OnManageClick()
    {
        Debug.Log("OnManageClick");
        
        SetData(2);
        PuckerOff();
    }
    
    private void SetData(int index)
    {
        // index must lie within chooseButton; all four button-state sprites are copied so this
        // header looks and reacts like the chosen option.
        UILabel label = chooseButton[index].GetComponentInChildren<UILabel>();
        currentManageText.text = label.text;
        UISprite sprite = gameObject.GetComponentInChildren<UISprite>();
        UISprite sprite2 = chooseButton[index].GetComponentInChildren<UISprite>();
        sprite.spriteName = sprite2.spriteName;
        // Resizes the header sprite to the newly assigned image.
        sprite.MakePixelPerfect();
        UIImageButton ib = GetComponent<UIImageButton>();
        UIImageButton ib2 = chooseButton[index].GetComponentInChildren<UIImageButton>();
        ib.normalSprite = ib2.normalSprite;
        ib.hoverSprite = ib2.hoverSprite;
        ib.pressedSprite = ib2.pressedSprite;
        ib.disableSprite = ib2.disableSprite;
    }
    
    private void PuckerOnInternal()
    {
        for (int i = 0; i < chooseButton.Length ; i++)
        {
            // SetActiveRecursively also switches each option's children.
            chooseButton[i].SetActiveRecursively(true);
        }
    }
    
    private void PuckerOffInternal()
    {
        for (int i = 0; i < chooseButton.Length ; i++)
        {
            chooseButton[i].SetActiveRecursively(false);
        }
    }
    
    private void PuckerOn()
    {
        PuckerOnInternal();
        pucker = true;
    }
    
    private void PuckerOff()
    {
        PuckerOffInternal();
        pucker = false;
    }
        
    private void OnClick()
    {
        if (pucker)
        {
            PuckerOff();
            pucker = false;
        }
        else
        {
            PuckerOn();
            pucker = true;
        }
    }
	
    public UILabel currentManageText;
    private bool pucker = true;
	public GameObject[] chooseButton;
}
