/*
 * Drives the avatar's legacy Animation component as a three-state machine held in sitting: 0 means
 * standing or walking, 1 means seated and -1 means getting up. Update reads the Vertical and
 * Horizontal input axes to cross-fade walk, backwards, halt, idle and turn clips. When the avatar
 * stands still near bench and aligned with it for sitDelay seconds, it sits down. While seated it
 * varies breathing speed, plays sit motions and fades the AudioSource in after songStart seconds;
 * standing fades it out again. LateUpdate turns the head from readyToSit, which Update clears and
 * sets each frame, so Update must run first.
 */
using System;
using UnityEngine;

public class AvatarAnimation : MonoBehaviour
{
    // Variables
    public Transform bench;
    /// <summary>
    /// Starts large so no alignment counts until Update measures it; holds a difference of
    /// quaternion y components, so it ranges 0 to 2 and is not in degrees.
    /// </summary>
    private float myAngle = 66.6f;
    private float sitAngle = 0.01f;
    /// <summary>
    /// 0 standing or walking, 1 seated, -1 getting up; AvatarControl copies it each frame and only
    /// moves the avatar at 0.
    /// </summary>
    public int sitting;
    private float waitTime;
    /// <summary>
    /// Seconds the avatar must stay ready before it sits.
    /// </summary>
    private int sitDelay = 3;
    public float sitTime;
    public float songTime;
    private float smoothFactor = 3f;
    /// <summary>
    /// Starts large so the avatar is not near the bench before the first measurement.
    /// </summary>
    private float xDiff = 66.6f;
    private float zDiff = 66.6f;
    /// <summary>
    /// 1 only in a frame that passed every sit check; LateUpdate reads it to turn the head.
    /// </summary>
    public int readyToSit;
    public int headRot = 70;

    public float lookFactor;
    private float walkTime;
    private float idleTime;
    private string[] walks;
    public string currentWalk = "nothing";
    /// <summary>
    /// Index into walks; AvatarControl reads the same index into its walkSpeeds.
    /// </summary>
    public int currentWalkNum;
    private float yVelocity;
    private float lookVelocity;
    private float songVelocity;
    public GameObject head;
    public float songVolume;
    public float songMaxVolume = 0.7f;
    public int songStart = 5;
    /// <summary>
    /// Stops the song from restarting within one seating; cleared when the avatar gets up.
    /// </summary>
    public bool songHasPlayed;
    /// <summary>
    /// One timer shared by the standing idle motions and the seated sit motions.
    /// </summary>
    public float idleMotionTime;
    public GameObject avatar;
    public bool debugLog;

    private float breatheLoop;
    private float breatheInterval = 3f;
    public float breatheSpeed = 1f;
    public float breatheTarget = 1f;
    private float breatheVelocity;
    public float breatheTime = 1.0f;

    // Use this for initialization
    public void Start()
    {
        // Index 0 is used for the first five seconds of walking; chooseWalk picks 1 or 2 after
        // that.
        walks = new string[]{"walk normal", "walk head up", "walk head down"};
        startWalk();

        // Overrides go on layer 1 and get up on layer 2, above the layer-0 walk and idle clips;
        // cross-fading 'empty' on layer 1 fades the other layer-1 clips out.
        avatar.animation["sit down"].layer = 1;
        avatar.animation["get up"].layer = 2;
        avatar.animation["halt"].layer = 1;
        avatar.animation["empty"].layer = 1;
        avatar.animation["idle1"].layer = 1;
        avatar.animation["idle2"].layer = 1;
        avatar.animation["sit1"].layer = 1;
        avatar.animation["sit2"].layer = 1;
        avatar.animation["turn left"].speed = 2;
        avatar.animation["turn right"].speed = 2;

        // Acts on this object's own Animation component; the rest of the class drives avatar's.
        this.animation.Stop();
        this.animation.Play("idle");
    }

    // Update is called once per frame
    public void Update()
    {
        // Reset only while standing without input, so it measures the current stretch of walking
        // for chooseWalk and the halt roll.
        walkTime += Time.deltaTime;
        // Cleared every frame so readyToSit is 1 only when this frame meets the sit checks.
        readyToSit = 0;

        if(sitting == 1)
        {
            this.irregularBreathe();

            if(debugLog) Debug.Log("sitting");
            sitTime += Time.deltaTime;
            // After one second seated, if the sit-down clip is still playing, hand over to the
            // looping sit clip.
            if(sitTime > 1 && avatar.animation.IsPlaying("sit down"))
            {
                if(debugLog) Debug.Log("adding sit");
                avatar.animation.CrossFade("sit");
            }

            //	custom command at a specific point in time
            if (sitTime > songStart)
            {
                // Every 10 s seated, half the time, sit1 or sit2 plays.
                idleMotion("sit", 10);
                //	music start
                songVolume = Mathf.SmoothDamp(songVolume, songMaxVolume, ref songVelocity, 5);
                this.audio.volume = songVolume;
                // songHasPlayed keeps the song from replaying once it ends during the same
                // seating.
                if (!this.audio.isPlaying && !songHasPlayed)
                {
                    songHasPlayed = true;
                    this.audio.Play();
                    songTime = 0;
                }
            }
            // Eases the body toward the bench's rotation; at 60 fps a factor of 3 closes about 5%
            // of the remaining turn each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, bench.rotation, Time.deltaTime * smoothFactor);
            if(avatar.animation.IsPlaying("sit") || avatar.animation.IsPlaying("sit down"))
                if(Input.GetAxis("Vertical") > 0.2f)
                {
                    avatar.animation.CrossFade("get up");
                    if(debugLog) Debug.Log("get up");
                    // -1 lets the get-up clip finish before walk input is handled again.
                    sitting = -1;
                }
        }
        else if(sitting == -1)
        {
            songHasPlayed = false;
            removeLayer1();
            if(debugLog) Debug.Log("getting up");
            // Once get up is at full weight, idle is faded in underneath it.
            if(avatar.animation["get up"].weight >= 1)
            {
                if(debugLog) Debug.Log("adding idle");
                avatar.animation.CrossFade("idle");
            }
            // Returns to standing only when the get-up clip has stopped.
            if(!avatar.animation.IsPlaying("get up")) sitting = 0;
        }
        else
        {
            // Restarted on each seating, so songStart is counted from when the avatar sits.
            sitTime = 0;
            //	music fade out
            if(this.audio.isPlaying)
            {
                // Linear fade of 0.1 per second: from 0.7 it takes 7 s to drop below zero and
                // stop.
                songVolume -= Time.deltaTime * 0.1f;
                this.audio.volume = songVolume;
                if(songVolume < 0)
                    this.audio.Stop();
            }
            if(Input.GetAxis("Vertical") > 0.2f)
            {
                if(debugLog) Debug.Log("walk");
                //	if walking start can´t be played, then change walking type
                if(!avatar.animation.IsPlaying(currentWalk))
                    startWalk();
                else
                {
                    //	or if walk has been started very late
                    var walkFrame = GameObject.Find("Sounds").GetComponent<FootSteps>().aniFrame;
                    // A value over 30 on the Sounds object's FootSteps component picks a new walk
                    // style, even though the current one is still playing.
                    if(walkFrame > 30)
                    {
                        //	then choose a new current walking animation
                        if(debugLog) Debug.Log("new anim");
                        chooseWalk();
                    }
                }
                avatar.animation.CrossFade(currentWalk, 0.8f);
                // Moving restarts the sit countdown.
                waitTime = 0;
            }
            else if(Input.GetAxis("Vertical") < -0.2f)
            {
                avatar.animation.CrossFade("walk backwards");
                if(debugLog) Debug.Log("walk backwards");
                waitTime = 0;

                // Clears layer-1 idle motions so the backwards walk is seen.
                removeLayer1();
            }
            else
            {
                // idleTime is zero only in the first stopped frame after startWalk, so halt is
                // rolled once per stop, with a chance of walkTime/5: after 2.5 s of walking it is
                // 50%, after 5 s or more it always plays.
                if(idleTime == 0)
                    if(UnityEngine.Random.value < walkTime/5)
                        avatar.animation.CrossFade("halt", 0.8f);
                                
                walkTime = 0;
                idleTime += Time.deltaTime;
                avatar.animation.CrossFade("idle", 0.8f);

                if(Input.GetAxis("Horizontal") > 0.2f)
                {
                    removeLayer1();
                    avatar.animation.CrossFade("turn right");
                    if(debugLog) Debug.Log("turn right");
                }
                else if(Input.GetAxis("Horizontal") < -0.2f)
                {
                    removeLayer1();
                    avatar.animation.CrossFade("turn left");
                    if(debugLog) Debug.Log("turn left");
                }
                else
                {
                    idleMotion("idle", 4);
                    if(debugLog) Debug.Log("idle");

                    // Only x and z count; height is ignored, and the avatar must be within 1 unit
                    // on x and 0.2 on z.
                    xDiff = Mathf.Abs(bench.position.x - transform.position.x);
                    zDiff = Mathf.Abs(bench.position.z - transform.position.z);
                    //	is Ready to sit?
                    if(xDiff < 1 && zDiff < 0.2f)
                    {
                        // Near 0 means the same facing; near 2 is also the same rotation, because
                        // a quaternion and its negation both describe it. With sitAngle 0.01 both
                        // ends are narrow.
                        myAngle = Mathf.Abs(bench.rotation.y - transform.rotation.y);
                        //	Sit down
                        if(myAngle < sitAngle || myAngle > 2 - sitAngle)
                        {
                            readyToSit = 1;
                            if(debugLog) Debug.Log("ready to sit");

                            // Accumulates only while aligned; moving or turning away resets it, so
                            // sitting needs 3 unbroken seconds.
                            waitTime += Time.deltaTime;
                            if(waitTime > sitDelay)
                            {
                                avatar.animation.CrossFade("sit down");
                                sitting = 1;
                                waitTime = 0;
                                if(debugLog) Debug.Log("sit down");
                            }
                        }
                        else
                            waitTime = 0;
                    }
                }
            }
        }

        //	song time counter
        if(this.audio.isPlaying)
            songTime += Time.deltaTime;
    }

    // Late Update
    public void LateUpdate()
    {
        //	rotate head left
        int lookReady;
        // No head turn while seated or getting up; lookFactor then eases back to 0.
        if(sitting != 0)
            lookReady = 0;
        else
        {
            // Bench at a smaller world x gives +readyToSit, otherwise the negative, which sets the
            // side the head turns to.
            if(bench.position.x - transform.position.x < 0)
                lookReady = readyToSit;
            else
                lookReady = -readyToSit;
        }
        // Eases toward -1, 0 or 1 over about 0.7 s, so the head does not snap.
        lookFactor = Mathf.SmoothDamp(lookFactor, lookReady, ref lookVelocity, 0.7f);

        //	head
        head.transform.Rotate(headRot*lookFactor, headRot*lookFactor*0.2f, 0); //	y is body rotation
    }

    /// <summary>
    /// Index 0 for walks of five seconds or less; after that the int Random.Range(0, 2) returns 0
    /// or 1, so the index is 1 or 2.
    /// </summary>
    public virtual void chooseWalk()
    {
        if(debugLog) Debug.Log("choose walk");
        //	slowly walking has always the same style, while hurry have different styles
        if(walkTime > 5)
            currentWalkNum = 1 + UnityEngine.Random.Range(0, walks.Length - 1);
        else currentWalkNum = 0;

        currentWalk = walks[currentWalkNum];
    }

    /// <summary>
    /// Clears layer 1 and resets idleTime, so the next stop rolls for halt again.
    /// </summary>
    public virtual void startWalk()
    {
        if(debugLog) Debug.Log("start walk");
        //	start a random animation
        removeLayer1();
        idleTime = 0;
        chooseWalk();
    }

    public virtual void removeLayer1()
    {
        avatar.animation.CrossFade("empty");
    }

    /// <summary>
    /// Once idleMotionTime passes interval, half the time it cross-fades idleStyle plus 1 or 2:
    /// Floor(Random.Range(1, 2.99)) is 1 or 2, so 'idle' becomes 'idle1' or 'idle2'. The timer
    /// resets either way.
    /// </summary>
    public virtual void idleMotion(object idleStyle, object interval)
    {
        idleMotionTime += Time.deltaTime;
        if(idleMotionTime > Convert.ToSingle(interval))
        {
            if(UnityEngine.Random.value < 0.5f)
            {
                string idleName = idleStyle.ToString() + Mathf.Floor(UnityEngine.Random.Range(1,2.99f));
                avatar.animation.CrossFade(idleName);
            }
            idleMotionTime = 0;
        }
    }

    /// <summary>
    /// Every 3 s there is a 30% chance of a new target speed from 0.1 to 1.1; the sit clip's speed
    /// then eases toward it over breatheTime.
    /// </summary>
    public virtual void irregularBreathe()
    {
        breatheLoop += Time.deltaTime;
        if(breatheLoop > breatheInterval)
        {
            breatheLoop = 0;
            //	time of change of how long the breath should take
            if(UnityEngine.Random.value < 0.3f)
                breatheTarget = UnityEngine.Random.Range(0.1f, 1.1f);
        }

        breatheSpeed = Mathf.SmoothDamp(breatheSpeed, breatheTarget, ref breatheVelocity, breatheTime);
        avatar.animation["sit"].speed = breatheSpeed;
    }
}
