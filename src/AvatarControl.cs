/*
 * Moves the avatar's CharacterController from the input axes only while AvatarAnimation's sitting
 * is 0, which it copies every frame. Turning is applied while forward or back input is held, or
 * while the turn clip is between frames 20 and 70. Walking speed is read from walkSpeeds at
 * AvatarAnimation's currentWalkNum, so that list must match walks in length and order.
 */
using System;
using UnityEngine;

public class AvatarControl : MonoBehaviour
{
    // Variables
    public float walkSpeed = -0.3f;
    public UnityScript.Lang.Array walkSpeeds;
    /// <summary>
    /// Degrees per second at full Horizontal input.
    /// </summary>
    public int rotateSpeed = 40;
    public int sitting;
    public int aniFrame;
    public int walkStart;
    public int walkEnd = 25;
    public GameObject avatar;

    // Use this for initialization
    public void Start()
    {
//	these are all that work with all footsteps videos. wit will change
        walkSpeeds = new UnityScript.Lang.Array(new object[]{-0.3f, -0.36375f, -0.329375f});
    }

    // Update is called once per frame
    public void Update()
    {
        // Looks up the Avatar object by name every frame.
        sitting = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitting;
        walk();
    }

    public virtual void walk()
    {
        CharacterController controller = (CharacterController) GetComponent(typeof(CharacterController));

        //	rotate
        if(sitting == 0)
        {
            float rotDir = Input.GetAxis("Horizontal");
            string rotAni;
            // Zero input counts as right, so the right clip's frame is read while idle.
            if(rotDir >= 0)
                rotAni = "turn right";
            else rotAni = "turn left";
            getFrame(rotAni);

            //	slower when not pressing down the arrow
            bool isWalking = Input.GetAxis("Vertical") != 0;
            //	slower while rotating thre feet
            bool isRotating = aniFrame > 20 && aniFrame < 70;
            if(isWalking || isRotating)
            {
                float walkRotFactor;
                // Halves the turn while walking: full right input gives 40 × 0.5 = 20 degrees per
                // second.
                if(isWalking) walkRotFactor = 0.5f;
                else walkRotFactor = 1;
                transform.Rotate(0, rotDir * rotateSpeed * walkRotFactor * Time.deltaTime, 0);
            }
        }

        //	walk
        if(sitting == 0)
        {
            //	change speed with different animations
            int walkNum = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().currentWalkNum;
            // The entries are boxed floats, so the unboxing cast needs float values.
            walkSpeed = (float) walkSpeeds[walkNum];

            Vector3 direction = transform.TransformDirection(Vector3.forward);
            // walkSpeed is negative, so forward input moves along the transform's negative forward
            // axis.
            float walkForce = Input.GetAxis("Vertical") * walkSpeed;
            // In the editor only, right shift makes the avatar ten times faster.
            if(Application.isEditor && Input.GetKey("right shift"))
                walkForce *= 10;
            // SimpleMove takes a speed per second and applies gravity.
            controller.SimpleMove(direction * walkForce);
        }
    }

    /// <summary>
    /// Wraps the clip time into one loop and converts it at 25 frames per second: length 4 s and
    /// time 9.5 s give loop 2, 1.5 s, frame 37.
    /// </summary>
    public virtual void getFrame(object aniName)
    {
        float aniTotal = avatar.animation[(string) aniName].length;
        float aniTime = avatar.animation[(string) aniName].time;
        float aniLoop = Mathf.Floor(aniTime / aniTotal);
        //	ani time in frames
        aniFrame = (int) Mathf.Floor((aniTime - aniLoop * aniTotal) * 25);
    }
}
