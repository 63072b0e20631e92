/*
 * Switches a skull model between eight views, either when this object is clicked or when LoadModel
 * is called with a view number. Parts are shown and hidden only by moving them along world x: x =
 * 0 puts a model or collider in place and x = 2000 parks it away, with y and z kept. Each switch
 * first parks the four skull roots and all seven colliders and greys all eight radio buttons. It
 * then brings back only the parts of the chosen view, paints one radio orange and assigns either
 * plain or colour materials. The chosen number is stored in the static
 * masterScript.currentModelView before UpdatePins is called on the camera's masterScript.
 */
using System;
using UnityEngine;

[Serializable]
public class selectView : MonoBehaviour
{
    /// <summary>
    /// HideModels parks skullFull, skullLeft, skullRight and skullTrans, but it never moves
    /// skullUpperComplete; only views 1, 2, 7 and 8 set that one.
    /// </summary>
    public GameObject skullFull;

    public GameObject skullLeft;

    public GameObject skullRight;

    public GameObject skullTrans;

    public GameObject skullUpperComplete;

    /// <summary>
    /// radioOrange marks the selected view, and radioGray marks every other one after
    /// UnselectRadioBtns.
    /// </summary>
    public Texture2D radioOrange;

    public Texture2D radioGray;

    /// <summary>
    /// radio1 to radio8 map one to one to view numbers 1 to 8; the branch for a number paints only
    /// its own radio orange.
    /// </summary>
    public GUITexture radio1;

    public GUITexture radio2;

    public GUITexture radio3;

    public GUITexture radio4;

    public GUITexture radio5;

    public GUITexture radio6;

    public GUITexture radio7;

    public GUITexture radio8;

    /// <summary>
    /// These are the meshes whose renderer material is swapped; each one is paired with a plain
    /// Material and a Color Material declared below.
    /// </summary>
    public GameObject skullCompUpMesh;

    public GameObject skullCompLowMesh;

    public GameObject skullHemiRightUpMesh;

    public GameObject skullHemiRightLowMesh;

    public GameObject skullHemiLeftUpMesh;

    public GameObject skullHemiLeftLowMesh;

    public GameObject skullTransverseMesh;

    /// <summary>
    /// Odd view numbers assign the plain material of a pair and even numbers the Color one, so view
    /// 1 gives skullCompUp to skullCompUpMesh and view 2 gives it skullCompUpColor.
    /// </summary>
    public Material skullCompUpColor;

    public Material skullCompUp;

    public Material skullCompLowColor;

    public Material skullCompLow;

    public Material skullHemiRightUpColor;

    public Material skullHemiRightUp;

    public Material skullHemiRightLowColor;

    public Material skullHemiRightLow;

    public Material skullHemiLeftUpColor;

    public Material skullHemiLeftUp;

    public Material skullHemiLeftLowColor;

    public Material skullHemiLeftLow;

    public Material skullTransverseColor;

    public Material skullTransverse;

    /// <summary>
    /// The colliders follow the visible model. The full views use the six left and right ones, the
    /// left views the three left, and the right views the three right. The transverse views use the
    /// lower and teeth pairs plus collider_upperTrans.
    /// </summary>
    public GameObject collider_lowerLeft;

    public GameObject collider_lowerRight;

    public GameObject collider_teethLeft;

    public GameObject collider_teethRight;

    public GameObject collider_upperLeft;

    public GameObject collider_upperRight;

    public GameObject collider_upperTrans;

    /// <summary>
    /// Start fills this with the object named "Main Camera", and SelectModel gets masterScript from
    /// it, so Start must have run before the first click.
    /// </summary>
    public GameObject obj;

    /// <summary>
    /// OnMouseUp deactivates this popup, together with all its children, once a view has been
    /// applied.
    /// </summary>
    public GameObject viewPopup;

    /// <summary>
    /// This is the view applied by a click on this object; it is expected to be 1 to 8 and, being
    /// public, can be set in the Inspector.
    /// </summary>
    public int viewNum;

    public virtual void Start()
    {
        // GameObject.Find returns null when no active object has this name, and SelectModel would
        // then throw at its final UpdatePins call, after all the moves were already made.
        obj = GameObject.Find("Main Camera");
    }

    /// <summary>
    /// This handler is empty, so pressing alone changes nothing; the switch happens on release in
    /// OnMouseUp.
    /// </summary>
    public virtual void OnMouseDown()
    {
    }

    public virtual void OnMouseUp()
    {
        // Unity calls OnMouseUp on release after a press that began on this collider. The view is
        // applied first and the popup closed second.
        SelectModel();
        viewPopup.SetActiveRecursively(false);
    }

    public virtual void OnMouseExit()
    {
    }

    /// <summary>
    /// Applies viewNum. Everything is reset first, so each branch lists only what its view shows.
    /// For a value outside 1 to 8, no branch matches: all models and colliders stay parked, all
    /// radios stay grey, currentModelView keeps its old value, and UpdatePins is still called.
    /// </summary>
    public virtual void SelectModel()
    {
        // MonoBehaviour.print writes "run" to the console on every selection.
        print("run");
        // Anything a branch below does not move back to x 0 stays parked at 2000 from these
        // resets.
        HideModels();
        hideColliders();
        UnselectRadioBtns();
        // For example, viewNum 3 moves skullLeft to x 0 and paints radio3 orange. It gives the
        // left hemisphere meshes their plain materials and brings back the three left colliders.
        // skullFull, skullRight and skullTrans stay at 2000.
        if (viewNum == 1)
        {
            Debug.Log("Viewed Full Skull Normal");
            masterScript.currentModelView = 1;
            SetPositionX(skullFull, 0);
            // This is needed because views 7 and 8 park skullUpperComplete and HideModels never
            // brings it back.
            SetPositionX(skullUpperComplete, 0);
            radio1.texture = radioOrange;
            skullCompUpMesh.renderer.material = skullCompUp;
            skullCompLowMesh.renderer.material = skullCompLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperLeft, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (viewNum == 2)
        {
            Debug.Log("Viewed Full Skull Colorized");
            masterScript.currentModelView = 2;
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 0);
            radio2.texture = radioOrange;
            skullCompUpMesh.renderer.material = skullCompUpColor;
            skullCompLowMesh.renderer.material = skullCompLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperLeft, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (viewNum == 3)
        {
            Debug.Log("Viewed Cross Section Left Normal");
            masterScript.currentModelView = 3;
            SetPositionX(skullLeft, 0);
            radio3.texture = radioOrange;
            skullHemiLeftUpMesh.renderer.material = skullHemiLeftUp;
            skullHemiLeftLowMesh.renderer.material = skullHemiLeftLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_upperLeft, 0);
        }
        else if (viewNum == 4)
        {
            Debug.Log("Viewed Cross Section Left Colorized");
            masterScript.currentModelView = 4;
            SetPositionX(skullLeft, 0);
            radio4.texture = radioOrange;
            skullHemiLeftUpMesh.renderer.material = skullHemiLeftUpColor;
            skullHemiLeftLowMesh.renderer.material = skullHemiLeftLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_upperLeft, 0);
        }
        else if (viewNum == 5)
        {
            Debug.Log("Viewed Cross Section Right Normal");
            masterScript.currentModelView = 5;
            SetPositionX(skullRight, 0);
            radio5.texture = radioOrange;
            skullHemiRightUpMesh.renderer.material = skullHemiRightUp;
            skullHemiRightLowMesh.renderer.material = skullHemiRightLow;
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (viewNum == 6)
        {
            Debug.Log("Viewed Cross Section Right Colorized");
            masterScript.currentModelView = 6;
            SetPositionX(skullRight, 0);
            radio6.texture = radioOrange;
            skullHemiRightUpMesh.renderer.material = skullHemiRightUpColor;
            skullHemiRightLowMesh.renderer.material = skullHemiRightLowColor;
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (viewNum == 7)
        {
            Debug.Log("Viewed Transverse Normal");
            masterScript.currentModelView = 7;
            SetPositionX(skullTrans, 0);
            SetPositionX(skullFull, 0);
            // skullFull stays at x 0 while skullUpperComplete is parked. Of the full model's
            // meshes, only skullCompLowMesh gets a material here, next to skullTransverseMesh.
            SetPositionX(skullUpperComplete, 2000);
            radio7.texture = radioOrange;
            skullTransverseMesh.renderer.material = skullTransverse;
            skullCompLowMesh.renderer.material = skullCompLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            // collider_upperTrans takes the place of collider_upperLeft and collider_upperRight,
            // which stay parked in both transverse views.
            SetPositionX(collider_upperTrans, 0);
        }
        else if (viewNum == 8)
        {
            Debug.Log("Viewed Transverse Colorized");
            masterScript.currentModelView = 8;
            SetPositionX(skullTrans, 0);
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 2000);
            radio8.texture = radioOrange;
            skullTransverseMesh.renderer.material = skullTransverseColor;
            skullCompLowMesh.renderer.material = skullCompLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperTrans, 0);
        }
        // This runs for every viewNum, including values no branch matches.
        obj.GetComponent<masterScript>().UpdatePins();
    }

    /// <summary>
    /// Applies the view given by arg, using the same mapping as SelectModel. Unlike SelectModel, it
    /// leaves viewPopup alone and reaches masterScript through Camera.mainCamera instead of obj, so
    /// it does not depend on Start having run.
    /// </summary>
    public virtual void LoadModel( int arg )
    {
        HideModels();
        hideColliders();
        UnselectRadioBtns();
        // These branches match SelectModel's case for case, so a change to one view needs the same
        // change in both methods.
        if (arg == 1)
        {
            Debug.Log("Viewed Full Skull Normal");
            masterScript.currentModelView = 1;
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 0);
            radio1.texture = radioOrange;
            skullCompUpMesh.renderer.material = skullCompUp;
            skullCompLowMesh.renderer.material = skullCompLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperLeft, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (arg == 2)
        {
            Debug.Log("Viewed Full Skull Colorized");
            masterScript.currentModelView = 2;
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 0);
            radio2.texture = radioOrange;
            skullCompUpMesh.renderer.material = skullCompUpColor;
            skullCompLowMesh.renderer.material = skullCompLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperLeft, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (arg == 3)
        {
            Debug.Log("Viewed Cross Section Left Normal");
            masterScript.currentModelView = 3;
            SetPositionX(skullLeft, 0);
            radio3.texture = radioOrange;
            skullHemiLeftUpMesh.renderer.material = skullHemiLeftUp;
            skullHemiLeftLowMesh.renderer.material = skullHemiLeftLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_upperLeft, 0);
        }
        else if (arg == 4)
        {
            Debug.Log("Viewed Cross Section Left Colorized");
            masterScript.currentModelView = 4;
            SetPositionX(skullLeft, 0);
            radio4.texture = radioOrange;
            skullHemiLeftUpMesh.renderer.material = skullHemiLeftUpColor;
            skullHemiLeftLowMesh.renderer.material = skullHemiLeftLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_upperLeft, 0);
        }
        else if (arg == 5)
        {
            Debug.Log("Viewed Cross Section Right Normal");
            masterScript.currentModelView = 5;
            SetPositionX(skullRight, 0);
            radio5.texture = radioOrange;
            skullHemiRightUpMesh.renderer.material = skullHemiRightUp;
            skullHemiRightLowMesh.renderer.material = skullHemiRightLow;
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (arg == 6)
        {
            Debug.Log("Viewed Cross Section Right Colorized");
            masterScript.currentModelView = 6;
            SetPositionX(skullRight, 0);
            radio6.texture = radioOrange;
            skullHemiRightUpMesh.renderer.material = skullHemiRightUpColor;
            skullHemiRightLowMesh.renderer.material = skullHemiRightLowColor;
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperRight, 0);
        }
        else if (arg == 7)
        {
            Debug.Log("Viewed Transverse Normal");
            masterScript.currentModelView = 7;
            SetPositionX(skullTrans, 0);
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 2000);
            radio7.texture = radioOrange;
            skullTransverseMesh.renderer.material = skullTransverse;
            skullCompLowMesh.renderer.material = skullCompLow;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperTrans, 0);
        }
        else if (arg == 8)
        {
            Debug.Log("Viewed Transverse Colorized");
            masterScript.currentModelView = 8;
            SetPositionX(skullTrans, 0);
            SetPositionX(skullFull, 0);
            SetPositionX(skullUpperComplete, 2000);
            radio8.texture = radioOrange;
            skullTransverseMesh.renderer.material = skullTransverseColor;
            skullCompLowMesh.renderer.material = skullCompLowColor;
            SetPositionX(collider_lowerLeft, 0);
            SetPositionX(collider_lowerRight, 0);
            SetPositionX(collider_teethLeft, 0);
            SetPositionX(collider_teethRight, 0);
            SetPositionX(collider_upperTrans, 0);
        }
        // Camera.mainCamera is the first enabled camera tagged MainCamera, which may not be the
        // object SelectModel found by the name "Main Camera".
        Camera.mainCamera.GetComponent<masterScript>().UpdatePins();
    }

    /// <summary>
    /// Parks all seven colliders, including collider_upperTrans, which only views 7 and 8 bring
    /// back.
    /// </summary>
    public virtual void hideColliders()
    {
        SetPositionX(collider_lowerLeft, 2000);
        SetPositionX(collider_lowerRight, 2000);
        SetPositionX(collider_teethLeft, 2000);
        SetPositionX(collider_teethRight, 2000);
        SetPositionX(collider_upperLeft, 2000);
        SetPositionX(collider_upperRight, 2000);
        SetPositionX(collider_upperTrans, 2000);
    }

    /// <summary>
    /// Parks the four view roots at x 2000; skullUpperComplete is left wherever the last view put
    /// it.
    /// </summary>
    public virtual void HideModels()
    {
        SetPositionX(skullFull, 2000);
        SetPositionX(skullLeft, 2000);
        SetPositionX(skullRight, 2000);
        SetPositionX(skullTrans, 2000);
    }

    /// <summary>
    /// Greys all eight radios, so that after a switch exactly one is orange when a branch matches,
    /// and none is orange otherwise.
    /// </summary>
    public virtual void UnselectRadioBtns()
    {
        radio1.texture = radioGray;
        radio2.texture = radioGray;
        radio3.texture = radioGray;
        radio4.texture = radioGray;
        radio5.texture = radioGray;
        radio6.texture = radioGray;
        radio7.texture = radioGray;
        radio8.texture = radioGray;
    }

    /// <summary>
    /// transform.position returns a Vector3 struct, so x is changed on a local copy and the whole
    /// vector is written back. For example, (5, 1, -2) with x 2000 becomes (2000, 1, -2). A null
    /// target throws NullReferenceException, which stops the rest of the calling method.
    /// </summary>
    private static void SetPositionX(GameObject target, float x)
    {
        Vector3 position = target.transform.position;
        position.x = x;
        target.transform.position = position;
    }
}
