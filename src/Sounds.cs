/*
 * Mixes four ambience sources by the avatar's z position and lowers them while the avatar's song
 * plays. Start finds the sources by object name; each Update smooths maxSXvolume, which other
 * scripts read, then derives inside, outside, center and wind targets and smooths each volume with
 * its own velocity field.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Sounds : MonoBehaviour
{
	AudioSource AmbienceInside = null;
	AudioSource AmbienceOutside = null;
	AudioSource AmbienceCenter = null;
	AudioSource AmbienceWind = null;
	public Transform avatarLocation = null;
	public float insideLevel = 0;
	public float centerLevel = 0;
	public float outsidePosition = 40;
	public float insidePosition = 32;
	public float centerStartPosition = 15;
	public float centerPosition = 5;
	float dampVelocity = 0;
	public float soundDamp = 0.1f;
	AudioSource song = null;
	float volumeVelocity = 0;
	float outsideVelocity = 0;
	float centerVelocity = 0;
	float windVelocity = 0;
	public float maxSXvolume = 0.0f;
	float windTime = 0;
	float windRandom = 0;
	public virtual void Start()
	{
		AmbienceOutside = (AudioSource)GameObject.Find("AmbienceOutside").GetComponent(typeof(AudioSource));
		AmbienceInside = (AudioSource)GameObject.Find("AmbienceInside").GetComponent(typeof(AudioSource));
		AmbienceCenter = (AudioSource)GameObject.Find("AmbienceCenter").GetComponent(typeof(AudioSource));
		AmbienceWind = (AudioSource)GameObject.Find("AmbienceWind").GetComponent(typeof(AudioSource));
		song = (AudioSource)GameObject.Find("Avatar").GetComponent(typeof(AudioSource));
	}
	
	public virtual void Update()
	{
		float targetMaxSXvolume;
		float smoothTime;
		if (song.isPlaying)
		{
			// While the song plays, effects get 1 minus its volume, kept between 0.2 and 1; a song
			// volume of 0.9 gives 0.2.
			targetMaxSXvolume = Mathf.Clamp(1 - song.volume, 0.2f, 1);
			smoothTime = 1.0f;
		}
		else
		{
			targetMaxSXvolume = 1.0f;
			smoothTime = 0.5f;
		}
		maxSXvolume = Mathf.SmoothDamp(maxSXvolume, targetMaxSXvolume, ref dampVelocity, smoothTime);
		// insideLevel runs from 0 to 1 as z goes from outsidePosition to insidePosition; with the
		// defaults, z 36 gives 4 / 8 = 0.5.
		insideLevel = Mathf.Clamp01((outsidePosition - avatarLocation.position.z) / (outsidePosition - insidePosition));
		// centerLevel works the same way between 15 and 5 by default, so z 10 gives 5 / 10 = 0.5.
		centerLevel = Mathf.Clamp01((centerStartPosition - avatarLocation.position.z) / (centerStartPosition - centerPosition));
		float outside = Mathf.Clamp01(1 - insideLevel) * maxSXvolume;
		float inside = insideLevel * (1 - centerLevel) * maxSXvolume * 0.2f;
		float center = centerLevel * maxSXvolume * 0.1f;
		AmbienceInside.volume = Mathf.SmoothDamp(AmbienceInside.volume, inside, ref volumeVelocity, soundDamp);
		AmbienceOutside.volume = Mathf.SmoothDamp(AmbienceOutside.volume, outside, ref outsideVelocity, soundDamp);
		AmbienceCenter.volume = Mathf.SmoothDamp(AmbienceCenter.volume, center, ref centerVelocity, soundDamp);
		windTime += Time.deltaTime;
		if (windTime > 5)
		{
			windRandom = Random.Range(0, 0.4f);
			windTime = 0;
		}
		// The random wind part is rerolled every five seconds, and centerLevel is subtracted,
		// silencing the wind once it outweighs the rest.
		float wind = Mathf.Clamp01((inside * 0.2f + windRandom) * maxSXvolume - centerLevel);
		AmbienceWind.volume = Mathf.SmoothDamp(AmbienceWind.volume, wind, ref windVelocity, 1.0f);
	}
}
