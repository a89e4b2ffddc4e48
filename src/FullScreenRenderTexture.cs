/*
 * At start, creates a screen-sized render texture with a 24-bit depth buffer, points this object's
 * camera at it and enables the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class FullScreenRenderTexture : MonoBehaviour
{
	public virtual void Start()
	{
		fullScreenTexture = new RenderTexture(Screen.width, Screen.height, 24);
		camera.targetTexture = fullScreenTexture;
		camera.enabled = true;
	}
	public GUIStyle totStyle = null;
	public RenderTexture fullScreenTexture = null;
	public virtual void OnGUI()
	{
	}
}
