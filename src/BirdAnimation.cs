/*
 * Shows the flying or the sitting mesh of a bird according to BirdMotion's flying flag on the same
 * object. In flight every animation state runs at speed 3; when sitting, all run at one new random
 * speed from 0 to 0.5 each frame. The flight sound plays only while the Sounds object's
 * maxSXvolume is above 0.5, at that volume.
 */
using System;
using UnityEngine;

public class BirdAnimation : MonoBehaviour
{
    // Variables
    public int flying;
    private GameObject flyBird;
    private GameObject sitBird;
    /// <summary>
    /// Cached from the last flying frame, so the sitting branch uses that value, and 0 before any
    /// flight.
    /// </summary>
    private float maxSXvolume;

    // Use this for initialization
    public void Start()
    {
        // The path starts at the scene root, so the bird must be a root object with a unique name,
        // as Birds gives them.
        flyBird = GameObject.Find("/" + this.name + "/Armature_Fly/Bird_Flying");
        sitBird = GameObject.Find("/" + this.name + "/Armature_Sit/Bird_Sitting");
    }

    // Update is called once per frame
    public void Update()
    {
        flying = GetComponent<BirdMotion>().flying ? 1 : 0;
        if(flying != 0)
        {
            //	flying bird
            flyBird.renderer.enabled = true;
            sitBird.renderer.enabled = false;

            this.animation["Fly"].speed = 3;
            foreach(AnimationState state in this.animation)
            {
                state.speed = 3;
            }

            //	sound
            maxSXvolume = GameObject.Find("Sounds").GetComponent<Sounds>().maxSXvolume;
            if(maxSXvolume > 0.5f)
                if(!this.audio.isPlaying)
                    this.audio.Play();
            this.audio.volume = maxSXvolume;
        }
        else
        {
            //	sitting bird
            flyBird.renderer.enabled = false;
            sitBird.renderer.enabled = true;
            // Picked again every frame, so the sitting motion keeps changing speed.
            float sitBirdRandom = UnityEngine.Random.value * 0.5f;
            this.animation["Poses"].speed = sitBirdRandom;
            foreach(AnimationState state in this.animation)
            {
                state.speed = sitBirdRandom;
            }

            //	sound
            if(maxSXvolume > 0.5f)
                if(this.audio.isPlaying)
                    this.audio.Stop();
        }
    }
}
