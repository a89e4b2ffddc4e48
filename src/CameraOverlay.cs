using UnityEngine;

public class CameraOverlay : MonoBehaviour
{
    // Variables
    public Camera mainCamera;
    public float myWidth;
    public float sizeFactor = 0.21f;

    // Late Update
    public void LateUpdate()
    {
        // Placed at the near clip plane centre, nudged 0.01 in -z.
        transform.position = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, mainCamera.nearClipPlane)) + new Vector3(0, 0, -0.01f);

        // Size ---
        Vector3 clipCorner = mainCamera.ViewportToWorldPoint(new Vector3(0, 0, mainCamera.nearClipPlane));
        // Half the view's width at the near plane: the bottom-left corner's x less the centre's.
        myWidth = (clipCorner.x - transform.position.x) * sizeFactor;
        transform.localScale = new Vector3(myWidth, myWidth, myWidth);

        // Rotation ---
        transform.LookAt(mainCamera.transform);
        // Tilts 90 degrees after facing the camera so a flat plane's face points at it.
        transform.Rotate(new Vector3(90, 0, 0));
    }
}
