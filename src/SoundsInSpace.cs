/*
 * Plays random one-shot clips at random points around this object, louder the closer the avatar is
 * along z. Each Update smooths soundVolume toward the Sounds object's maxSXvolume, and every
 * interval seconds rolls against probability to play one of the eight clips that Start puts in
 * sounds.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class SoundsInSpace : MonoBehaviour
{
	Transform centerPos = null;
	public int spaceRadius = 20;
	public int interval = 3;
	public float probability = 0.5f;
	public Transform avatar = null;
	public int silentDistance = 20;
	public float volumeFactor = 1;
	public float distanceFactor = 1;
	public AudioClip sound1 = null;
	public AudioClip sound2 = null;
	public AudioClip sound3 = null;
	public AudioClip sound4 = null;
	public AudioClip sound5 = null;
	public AudioClip sound6 = null;
	public AudioClip sound7 = null;
	public AudioClip sound8 = null;
	Array sounds = null;
	public virtual void Start()
	{
		soundName = name;
		centerPos = transform;
		sounds = new Array(new object[] { sound1, sound2, sound3, sound4, sound5, sound6, sound7, sound8 });
	}
	
	public string soundName = "none";
	public float silentTime = 0.0f;
	public virtual void Update()
	{
		targetVolume = GameObject.Find("Sounds").GetComponent<Sounds>().maxSXvolume;
		soundVolume = Mathf.SmoothDamp(soundVolume, targetVolume, ref volumeVelocity, volumeDamp);
		silentTime += Time.deltaTime;
		if (silentTime > interval)
		{
			if (Random.value < probability)
			{
				// The integer Random.Range excludes its upper bound, so the index runs from 0 to
				// 7.
				int soundIndex = Random.Range(0, sounds.length);
				object sound = sounds[soundIndex];
				Vector3 randomPos = centerPos.position + Random.insideUnitSphere * spaceRadius;
				float distance = Mathf.Abs(avatar.position.z - centerPos.position.z);
				// Falls linearly from 1 at zero distance to 0 at silentDistance; with 20, a
				// distance of 5 gives 15 / 20 = 0.75.
				distanceFactor = Mathf.Clamp01((silentDistance - distance) / silentDistance);
				if (distanceFactor > 0)
				{
					AudioSource.PlayClipAtPoint((AudioClip)sound, randomPos, soundVolume * distanceFactor * volumeFactor);
				}
			}
			silentTime = 0;
		}
	}
	
	/// <summary>
	/// Builds a temporary object with its own AudioSource at the given position, plays the clip at
	/// the given volume, and destroys the object after the clip's length.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.Play();
		UnityEngine.Object.Destroy(go, clip.length);
		return source;
	}
	
	/// <summary>
	/// Moves this object's own audio source to a random point and plays it, with a per-frame chance
	/// of probability times deltaTime, then smooths its volume.
	/// </summary>
	public virtual void oldSoundObjectFunction()
	{
		if (!audio.isPlaying)
		{
			if (Random.value < probability * Time.deltaTime)
			{
				transform.position = centerPos.position + Random.insideUnitSphere * spaceRadius;
				audio.Play();
			}
		}
		targetVolume = GameObject.Find("Sounds").GetComponent<Sounds>().maxSXvolume;
		audio.volume = Mathf.SmoothDamp(audio.volume, targetVolume, ref volumeVelocity, volumeDamp);
	}
	float volumeVelocity = 0;
	float volumeDamp = 2;
	public float targetVolume = 0.0f;
	public float soundVolume = 0.0f;
}
