/*
 * Fades a close-up camera view in and out as a tinted overlay while the avatar's song plays after
 * a long sit. Each frame switchGraves picks a target, smooths closeUpAlpha toward it, and on each
 * fade-in places the camera at one random entry of spots, which Start must fill first.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class GraveSpotting : MonoBehaviour
{
	public Camera gravesCamera = null;
	public Transform skySpot = null;
	public Transform spotA = null;
	public Transform spotB = null;
	public Transform spotC = null;
	public Transform spotD = null;
	public Transform spotE = null;
	public Array spots = null;
	public virtual void Start()
	{
		spots = new Array(new object[] { skySpot, spotA, spotB, spotC, spotD, spotE });
	}
	public int currentSpot = 0;
	int showPicture = 1;
	public float closeUpAlpha = 0;
	public float zVelocity = 0;
	public float smoothTime = 3.0f;
	public float maxAlpha = 0.2f;
	public float pictureTime = 0;
	public bool pictureTaken = false;
	public Material overlayMaterial = null;
	public virtual void Update()
	{
		switchGraves();
	}
	
	public virtual void switchGraves()
	{
		bool isPlaying = ((AudioSource)GameObject.Find("Avatar").GetComponent(typeof(AudioSource))).isPlaying;
		float sitTime = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitTime;
		if (isPlaying && sitTime > 45)
		{
			pictureTime += Time.deltaTime;
			// Every five seconds of qualifying time, a coin flip may toggle the picture, but only
			// once a fade-in has nearly reached maxAlpha or a fade-out has nearly reached zero.
			if (pictureTime > 5)
			{
				if (Random.value >= 0.5f)
				{
					if (showPicture == 1 && closeUpAlpha > maxAlpha - 0.01f)
					{
						showPicture = 0;
					}
					else if (closeUpAlpha < 0.001f)
					{
						showPicture = 1;
					}
				}
				pictureTime = 0;
			}
		}
		else
		{
			showPicture = 0;
		}
		// showPicture is 0 or 1, so the target alpha is either 0 or maxAlpha.
		closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, maxAlpha * showPicture, ref zVelocity, smoothTime);
		if (closeUpAlpha > 0.001f)
		{
			if (!pictureTaken)
			{
				// Scaling by 0.01 less than the count keeps a Random.value of 1 from landing one past
				// the end; with six spots the index runs 0 to 5.
				currentSpot = (int)Mathf.Floor(Random.value * (spots.length - 0.01f));
				gravesCamera.transform.position = ((Transform)spots[currentSpot]).position;
				gravesCamera.transform.rotation = ((Transform)spots[currentSpot]).rotation;
				gravesCamera.enabled = true;
				renderer.enabled = true;
				pictureTaken = true;
			}
			else if (currentSpot != 0)
			{
				gravesCamera.enabled = false;
			}
			Color gravesColor = new Color(1, 1, 1, closeUpAlpha);
			overlayMaterial.SetColor("_TintColor", gravesColor);
			((Behaviour)GetComponent("CameraOverlay")).enabled = true;
		}
		else
		{
			gravesCamera.enabled = false;
			renderer.enabled = false;
			// Clearing pictureTaken lets the next fade-in pick a new spot.
			pictureTaken = false;
			((Behaviour)GetComponent("CameraOverlay")).enabled = false;
		}
	}
	
	/// <summary>
	/// Forces the overlay on at maxAlpha with camera and renderer enabled, without moving the
	/// camera.
	/// </summary>
	public virtual void devRender()
	{
		closeUpAlpha = maxAlpha;
		gravesCamera.enabled = true;
		renderer.enabled = true;
		Color gravesColor = new Color(1, 1, 1, closeUpAlpha);
		overlayMaterial.SetColor("_TintColor", gravesColor);
		((Behaviour)GetComponent("CameraOverlay")).enabled = true;
	}
}
