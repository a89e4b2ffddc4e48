/*
 * Gives each bird a look at start by changing the main textures of both meshes: about 30%
 * redbreast, then half of the other 70%, about 35%, sparrow, and the rest keep their material's
 * own texture.
 */
using System;
using UnityEngine;

public class BirdAppearance : MonoBehaviour
{
    // Variables
    public Texture redbreastFlyTX;
    public Texture redbreastSitTX;
    public Texture sparrowFlyTX;
    public Texture sparrowSitTX;

    // Use this for initialization
    public void Start()
    {
        GameObject flyBird = GameObject.Find("/" + this.name + "/Armature_Fly/Bird_Flying");
        GameObject sitBird = GameObject.Find("/" + this.name + "/Armature_Sit/Bird_Sitting");

        //	around 30 % sparrows and 20% redbreast robins
        if(UnityEngine.Random.value < 0.3f)
        {
            // renderer.material gives this renderer its own material, so other birds keep their
            // texture.
            flyBird.renderer.material.mainTexture = redbreastFlyTX;
            sitBird.renderer.material.mainTexture = redbreastSitTX;
        }
        else if(UnityEngine.Random.value < 0.5f)
        {
            flyBird.renderer.material.mainTexture = sparrowFlyTX;
            sitBird.renderer.material.mainTexture = sparrowSitTX;
        }
    }

    // Update is called once per frame
    public void Update()
    {
    }
}
