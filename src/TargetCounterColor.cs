/*
 * Target counter for one item colour: setting color recolours every SetSpriteColor child, inactive
 * ones included, and activates each icon whose object name equals the colour's name.
 */
using Yurowm.GameCore;
using UnityEngine;
using UnityEngine.UI;

public class TargetCounterColor : TargetCounter
{
	ItemColor _color;

	public ItemColor color
	{
		get
		{
			return _color;
		}
		set
		{
			_color = value;
			
            foreach (SetSpriteColor setColor in GetComponentsInChildren<SetSpriteColor>(true))
            {
                setColor.SetColor(_color);
            }

            for (int i = 0; i < icons.Length; i++)
            {
                if (_color.ToString() == icons[i].name) icons[i].SetActive(true);
            }

		}
	}

    public GameObject[] icons;
}
