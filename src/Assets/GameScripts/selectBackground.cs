/*
 * Clicking this object passes its isDark flag to SelectBackColor on the main camera's
 * masterScript.
 */
using System;

[Serializable]
public class selectBackground : UnityEngine.MonoBehaviour
{
    public bool isDark;

    public virtual void OnMouseDown()
    {
        UnityEngine.Camera.mainCamera.GetComponent<masterScript>().SelectBackColor(isDark);
    }
}
