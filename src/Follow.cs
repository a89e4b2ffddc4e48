/*
 * Moves the camera along z ahead of the avatar, facing back at it, as the avatar goes from the
 * chapel end to the gate end. Field of view, height, distance and tilt blend by the avatar's
 * progress, and the camera pulls back while the avatar sits long or strays sideways.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
    public Transform target;
    public float zDistance = 3.0f;
    public float lag = 0.5f;
    public float smoothTime = 0.3f;
    public float zoomTime = 0;
    public float maxZoom = 4;
    public float zoomOut = 0;
    float zVelocity = 0;
    public float waitTime = 30;
    public float sideLimit = 2;
    public float sideMotion = 0;
    public float sideZoomFactor = 3;
    public float maxSideZoom = 5;
    public int chapelFoV = 40;
    public int gateFoV = 60;
    public Vector3 chapelPosition = new Vector3(0, 1, 5);
    public Vector3 gatePosition = new Vector3(0, 1.8f, 3);
    public Vector3 cameraPos = new Vector3(0, 0, 0);
    public float chapelRotation = 0;
    public float gateRotation = 5;
    public float pathPosition;
    float zDistanceVelocity;

    public void Start() {
    }

    public void Update() {
        var trgtZ = target.position.z;
        var currZ = transform.position.z;
        zoomTime = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitTime;
        sideMotion = Mathf.Abs(target.position.x);

        // Progress is target z over 30, and the Lerps clamp it to 0..1, so z 15 gives field of
        // view 50 and a camera offset of (0, 1.4, 4).
        pathPosition = trgtZ / 30;
        camera.fieldOfView = Mathf.Lerp(chapelFoV, gateFoV, pathPosition);
        cameraPos = Vector3.Lerp(chapelPosition, gatePosition, pathPosition);
        zDistance = cameraPos.z;

        // Sitting past waitTime wins and pulls back 0.1 units per second beyond it, up to maxZoom;
        // otherwise |x| beyond sideLimit adds (|x| - 2) * 3 up to maxSideZoom, so x 3 gives 3.
        if (zoomTime > waitTime) {
            zoomOut = Mathf.Clamp((zoomTime - waitTime) * 0.1f, 0, maxZoom);
        } else if (sideMotion > sideLimit) {
            zoomOut = Mathf.Min((sideMotion - sideLimit) * sideZoomFactor, maxSideZoom);
        } else {
            zoomOut = 0;
        }

        var wantedZ = trgtZ + zDistance + zoomOut; // Damp from current minus target plus wanted distance
        var newZ = Mathf.SmoothDamp(currZ, wantedZ, ref zVelocity, smoothTime);

        Vector3 position = transform.position;
        position.z = Mathf.Min(42, newZ);
        position.y = cameraPos.y;
        transform.position = position;
        transform.rotation = Quaternion.Euler(Mathf.Lerp(chapelRotation, gateRotation, pathPosition), 180, 0);
    }
}
