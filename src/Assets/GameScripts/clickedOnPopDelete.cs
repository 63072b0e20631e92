/*
 * Stores a pin number from IDthisPin; on mouse up, it passes that number minus one to
 * ClickedOnPopDelete on the main camera's masterScript.
 */
using System;
using UnityEngine;

[Serializable]
public class clickedOnPopDelete : MonoBehaviour
{
	public int thisPinNum;

	public virtual void IDthisPin(int num)
	{
		thisPinNum = num;
	}

	public virtual void OnMouseUp()
	{
		Camera.mainCamera.GetComponent<masterScript>().ClickedOnPopDelete (thisPinNum - 1);
	}
}
