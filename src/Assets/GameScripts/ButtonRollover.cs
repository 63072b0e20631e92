/*
 * Sets the object's GUITexture to a darker half-transparent pressedColor on mouse down, and back
 * to normalColor on mouse up.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonRollover : MonoBehaviour
{
	public Color normalColor = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	public Color pressedColor = new Color (0.3f, 0.3f, 0.3f, 0.5f);

	public virtual void OnMouseDown()
	{
		guiTexture.color = pressedColor;
	}

	public virtual void OnMouseUp()
	{
		guiTexture.color = normalColor;
	}
}
