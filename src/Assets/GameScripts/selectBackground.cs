using System;

[Serializable]
public class selectBackground : UnityEngine.MonoBehaviour
{
    public System.Boolean isDark;
    public selectBackground()
    {
    }
    public virtual void OnMouseDown()
    {
        ((masterScript)UnityEngine.Camera.mainCamera.GetComponent(typeof(masterScript))).SelectBackColor(this.isDark);
    }

    public virtual void Main()
    {
    }
}
