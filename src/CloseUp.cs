/*
 * Shows a close-up of the avatar as a translucent full-screen overlay once it has sat longer than
 * waitTime. Start has this camera render into a screen-sized texture. OnGUI eases the overlay
 * alpha toward sitting times maxAlpha, or toward 0, and while the alpha is above 0 it places the
 * camera at a fixed offset from avatarLocation and draws the texture.
 */
using UnityEngine;

public class CloseUp : MonoBehaviour {
 
public GUIStyle totStyle;
public Transform avatarLocation;
private RenderTexture closeUpTexture;
private float closeUpAlpha;
public float  distX = -0.51f;
public float  distY = 1.16f;
public float distZ = 0.53f;
public float rotY = 0.9f;
public float waitTime = 20;

public float zVelocity;
public float smoothTime = 3;
public float maxAlpha = 0.7f;

public void Start () {
	closeUpTexture = new RenderTexture (Screen.width, Screen.height, 16);
	camera.targetTexture = closeUpTexture;
	camera.enabled = true;
}

public void OnGUI() {
	var sitting = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitting;
	var sitTime = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitTime;
	var sat = (sitTime > waitTime);
	closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, sitting*maxAlpha*(sat ? 1 : 0), ref zVelocity, smoothTime);
	Color guiColor = GUI.color;
	guiColor.a = closeUpAlpha;
	GUI.color = guiColor;
	
	if(closeUpAlpha > 0){
		transform.position = avatarLocation.position + new Vector3(distX, distY, distZ);
		Quaternion rotation = transform.rotation;
		rotation.y = rotY;
		transform.rotation = rotation;
		// Draw the texture to cover the entire screen area
		GUI.Box (new Rect (0,0, closeUpTexture.width, closeUpTexture.height), closeUpTexture, totStyle);
	}
}
}
