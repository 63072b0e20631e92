/*
 * Keeps static state that other scripts read. Awake chooses retina when the screen is wider than
 * 1024 pixels and starts in rotate mode. On a frame where the left button goes down, Update casts
 * a ray of up to 100 units from the mouse. It records a pin hit, with the pin and its type taken
 * from the tag, or counts any other hit as the skull.
 */
using System;
using UnityEngine;

[Serializable]
public class init : MonoBehaviour
{
	public static bool retinaDisplay;
	public static string mode;
	public static bool clickedOnSkull;
	public static bool clickedOnPin;
	public static GameObject currentPin;
	public static string currentPinType;

	public virtual void Awake()
	{
		retinaDisplay = Screen.width > 1024;
		mode = "rotate";
		clickedOnSkull = false;
		clickedOnPin = false;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown (0))
		{
			RaycastHit hit;
			// Both flags are cleared first, so a press that hits nothing leaves neither set, while
			// currentPin and currentPinType keep their last values.
			clickedOnSkull = false;
			clickedOnPin = false;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 100))
			{
				if (hit.collider.GetComponent<clickOnPinObject>() != null)
				{
					clickedOnPin = true;
					currentPin = hit.collider.gameObject;
					if (currentPin.tag == "PinDefault")
						currentPinType = "defaultFull";
					else
						currentPinType = "customFull";
				}
				else
					clickedOnSkull = true;
			}
		}
	}
}
