/*
 * Shows a close-up of the avatar in the scene, on this object's renderer, once the avatar has sat
 * longer than waitTime.
 */
using UnityEngine;

public class CloseUpInWorld : MonoBehaviour {
    public Camera closeCamera;
    public Transform avatar;
    float closeUpAlpha;
    public float zVelocity;
    public float smoothTime = 3;
    public float maxAlpha = 0.7f;
    public float distX = -0.87f;
    public float distY = 1.59f;
    public float distZ = 0.56f;
    public float waitTime = 20;

    public void Start() {
    }

    public void Update() {
        var sitting = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitting;
        var sitTime = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitTime;
        var sat = (sitTime > waitTime);
        // Eases alpha toward sitting times maxAlpha, or toward 0 before waitTime passes;
        // smoothTime is roughly the seconds the ease takes.
        closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, sitting * maxAlpha * (sat ? 1 : 0), ref zVelocity, smoothTime);
        // Above 0, the close-up camera, this renderer and the CameraOverlay component all run, the
        // material takes the alpha and the camera follows the avatar at a fixed offset; at 0 all
        // three are switched off.
        if (closeUpAlpha > 0) {
            closeCamera.enabled = true;
            renderer.enabled = true;
            Color materialColor = renderer.material.color;
            materialColor.a = closeUpAlpha;
            renderer.material.color = materialColor;
            closeCamera.transform.position = avatar.position + new Vector3(distX, distY, distZ);
            ((Behaviour)GetComponent("CameraOverlay")).enabled = true;
        } else {
            closeCamera.enabled = false;
            renderer.enabled = false;
            ((Behaviour)GetComponent("CameraOverlay")).enabled = false;
        }
    }
}
