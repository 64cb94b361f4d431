/*
 * After the other updates each frame, turns this object toward the main camera, either by copying
 * the camera's forward direction or by pointing straight at the camera's position.
 */
using UnityEngine;

public class BillboardSprite : MonoBehaviour
{
    [Tooltip("Toggles look at camera instead of align with camera. LookAt performs a rotation on this sprite, and so will distrupt particle systems on the same object")] public bool alignNotLook = true;
    private Transform MyTransform;
    public Transform MyCameraTransform;
	// Use this for initialization
	void Start ()
    {
        MyTransform = transform;
        // Any camera set in the Inspector is replaced by the main camera here.
        MyCameraTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (alignNotLook)
        {
            MyTransform.forward = MyCameraTransform.forward;
        }
        else
        {
            MyTransform.LookAt(MyCameraTransform, Vector3.up);
        }
    }
}
