/*
 * Serializable link between a radio label button and its chat channel.
 */
using System;

[Serializable]
public class ChatPageRadioData
{
    public UIRadioLableButton labelButton;
    public EChannel pageEnum;

}
