/*
 * Draws a render texture as a GUI box each frame, at 0.6 of its width and full height, using a
 * configurable style.
 */
using System;
using UnityEngine;

[Serializable]
public class FullScreenMainCam : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public GUIStyle totStyle = null;
	public RenderTexture fullScreenTexture = null;
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(0, 0, fullScreenTexture.width * 0.6f, fullScreenTexture.height), fullScreenTexture, totStyle);
	}
}
