/*
 * Makes ten copies of the scene object named 'Bird' at start. Each is placed at random x from -20
 * to 20 and z from 5 to 35, at height 0.1, named Bird0 to Bird9, and both child meshes stop
 * receiving shadows.
 */
using System;
using UnityEngine;

public class Birds : MonoBehaviour
{
    // Variables
    private GameObject bird;

    // Use this for initialization
    public void Start()
    {
        bird = GameObject.Find("Bird");

        for(int i = 0; i < 10; i++)
        {
            GameObject newBird = (GameObject) Instantiate(bird, new Vector3(20 - UnityEngine.Random.value * 40, 0.1f, 5 + UnityEngine.Random.value * 30), Quaternion.identity);
            // BirdAnimation and BirdAppearance find the child meshes by this name, so each must be
            // unique.
            newBird.name = "Bird" + i;
            GameObject flyBird = GameObject.Find(newBird.name + "/Armature_Fly/Bird_Flying");
            flyBird.renderer.receiveShadows = false;
            GameObject sitBird = GameObject.Find(newBird.name + "/Armature_Sit/Bird_Sitting");
            sitBird.renderer.receiveShadows = false;
        }
    }

    // Update is called once per frame
    public void Update()
    {
    }
}
