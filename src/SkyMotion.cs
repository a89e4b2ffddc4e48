/*
 * Scrolls the skybox texture horizontally by scrollSpeed every frame, so the scroll rate depends
 * on frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class SkyMotion : MonoBehaviour
{
	public float scrollSpeed = 0.5f;
	public Material theSkybox = null;
	public float offset = 0.0f;
	
	public virtual void Update()
	{
		offset += scrollSpeed;
		theSkybox.mainTextureOffset = new Vector2(offset, 0);
	}
}
