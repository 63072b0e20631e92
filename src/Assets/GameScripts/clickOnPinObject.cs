/*
 * Stores the number handed to IDthisPin in thisPinNum on a pin object.
 */
using System;
using UnityEngine;

[Serializable]
public class clickOnPinObject : MonoBehaviour
{
	public int thisPinNum;

	public virtual void IDthisPin(int num)
	{
		thisPinNum = num;
	}
}
