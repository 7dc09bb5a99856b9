using UnityEngine;

public class FollowFighter : MonoBehaviour
{
    public Transform target;

    public Vector3 offset = Vector3.up;

    public bool clampToScreen = false;

    public float clampBorderSize = 0.05f;

    public bool useMainCamera = true;

   // the camera to use when the application is in VR mode
   public Camera cameraForVRMode;
   
   // the camera to use when the application is in non-VR mode
   // this could be a particular camera on a model or just the main camera
   public Camera cameraToUse;

    private Camera cam;
    private Transform thisTransform;
    private Transform camTransform;
    
    /// <summary>
    /// useMainCamera is checked first, so VR_MODE matters only when it is false.
    /// </summary>
    void Start()
    {
        thisTransform = transform;

        if (useMainCamera)
        {
            cam = Camera.main;
        }
        else if (Settings.VR_MODE)
        {
            cam = cameraForVRMode;
        }
        else
        {
            cam = cameraToUse;
        }

        camTransform = cam.transform;
    }

    void Update()
    {
        if (target == null)
        {
            // Removes this label as soon as the fighter it follows is gone.
            Object.Destroy(gameObject);
            return;
        }

        if (clampToScreen)
        {
            var relativePosition = camTransform.InverseTransformPoint(target.position + offset);
            // Keeps the point at least 1 unit in front of the camera, so a target behind it still
            // projects to a position on screen.
            relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);

            thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition));
            // Viewport units: a border of 0.05 keeps x and y within 0.05 to 0.95.
            thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize),
                                        Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize),
                                         thisTransform.position.z);
        }
        else
        {
            thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
        }
}
}
