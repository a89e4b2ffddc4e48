/*
 * Animates eyelids, jaw and eyes in LateUpdate, after the animation system has posed the bones, by
 * overwriting their local Euler angles. Each feature has its own timer; at each check a random
 * roll may switch it between two targets, and its rotation eases toward the current one. The three
 * run independently.
 */
using System;
using UnityEngine;

public class AvatarFace : MonoBehaviour
{
    // Variables
    public Transform leftLid;
    public Transform rightLid;
    /// <summary>
    /// Lid z angles, indexed by blink.
    /// </summary>
    public UnityScript.Lang.Array blinkRot = new UnityScript.Lang.Array(new object[]{260f, 290f});
    public int blink;
    public float currentRot;
    public float blinkVelocity;
    public float blinkTime = 0.02f;
    public float loopTime;
    /// <summary>
    /// Switches between 0.03 s while blinking and 0.3 s after reopening.
    /// </summary>
    public float intervalTime = 0.1f;
    public Transform jaw;
    /// <summary>
    /// Jaw z angles, indexed by jawClosed.
    /// </summary>
    public UnityScript.Lang.Array jawRotZ = new UnityScript.Lang.Array(new object[]{258.1468f, 252.8268f});
    public int jawClosed;
    private float jawRot = 258.1468f;
    private float jawVelocity;
    private float jawTime = 0.5f;
    public float jawLoop;
    public float jawInterval = 4f;
    public Transform leftEye;
    public Transform rightEye;
    public float lookLoop;
    public float lookInterval = 2f;
    public Vector3 eyeRot = new Vector3(0, 0, -90);
    public Vector3 eyeTarget = new Vector3(0, 0, -90);
    public bool lookAt;

    // Use this for initialization
    public void Start()
    {
        // Starts the lids at the angle for the current blink state, so they do not swing on the
        // first frame.
        currentRot = (float) blinkRot[blink];
    }

    // Late Update
    public void LateUpdate()
    {
        blinkLids();
        closeMouth();
        lookEyes();
    }

    public virtual void blinkLids()
    {
        loopTime += Time.deltaTime;
        if(loopTime >= intervalTime)
        {
            loopTime = 0;
            // While open, each check has a 10% chance to start a blink and shortens the checks to
            // 0.03 s.
            if(blink == 0)
            {
                if(UnityEngine.Random.value < 0.1f)
                {
                    blink = 1;
                    intervalTime = 0.03f;
                }
            }
            else if( Mathf.Abs(currentRot - (float) blinkRot[1]) < 1)
            {
                // Once the lids are within 1 degree of blinkRot[1], each check has a 50% chance to
                // reopen them.
                if(UnityEngine.Random.value < 0.5f)
                {
                    blink = 0;
                    intervalTime = 0.3f;
                }
            }
        }

        // A 0.02 s smoothing time makes the lids move almost at once.
        currentRot = Mathf.SmoothDampAngle(currentRot, (float) blinkRot[blink], ref blinkVelocity, blinkTime);
        // localEulerAngles returns a copy, so the angles are changed and written back.
        Vector3 leftAngles = leftLid.localEulerAngles;
        leftAngles.z = currentRot;
        leftLid.localEulerAngles = leftAngles;
        Vector3 rightAngles = rightLid.localEulerAngles;
        rightAngles.z = currentRot;
        rightLid.localEulerAngles = rightAngles;
    }

    public virtual void closeMouth()
    {
        jawLoop += Time.deltaTime;
        if(jawLoop >= jawInterval)
        {
            jawLoop = 0;
            // Every 4 s there is a 30% chance to toggle 0 and 1, since |0-1| is 1 and |1-1| is 0.
            if(UnityEngine.Random.value < 0.3f)
                jawClosed = (int) Mathf.Abs(jawClosed - 1);
        }

        jawRot = Mathf.SmoothDampAngle(jawRot, (float) jawRotZ[jawClosed], ref jawVelocity, jawTime);
        Vector3 jawAngles = jaw.localEulerAngles;
        jawAngles.z = jawRot;
        jaw.localEulerAngles = jawAngles;
    }

    public virtual void lookEyes()
    {
        lookLoop += Time.deltaTime;
        if(lookLoop >= lookInterval)
        {
            lookLoop = 0;
            if(lookAt)
            {
                if(UnityEngine.Random.value < 0.7f)
                {
                    eyeTarget = new Vector3(0, 0, -90);
                    lookAt = false;
                }
            }
            else
            {
                if(UnityEngine.Random.value < 0.3f)
                {
                    // Int overloads give whole degrees in -25..24 and -100..-75; eyes return to
                    // centre with 70% chance per check.
                    eyeTarget = new Vector3(UnityEngine.Random.Range(-25,25), 0, UnityEngine.Random.Range(-75,-100));
                    lookAt = true;
                }
            }
        }
        float lookSmooth = 5f;

        // Moves 5 × deltaTime of the remaining distance each frame, about 8% per frame at 60 fps.
        eyeRot = Vector3.Lerp(eyeRot, eyeTarget, Time.deltaTime * lookSmooth);
        leftEye.localEulerAngles = eyeRot;
        rightEye.localEulerAngles = eyeRot;
    }
}
