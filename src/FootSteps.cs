/*
 * Plays random footstep clips in time with the avatar's walk and turn animations. Update reads
 * which walk AvatarAnimation reports and works out the current frame of the matching clip with
 * getFrame. On set frames it calls playRandomStep at walk or turn volume.
 */
using UnityEngine;
using UnityScript.Lang;

public class FootSteps : MonoBehaviour {
    public GameObject avatar;
    public AudioClip step1;
    public AudioClip step2;
    public AudioClip step3;
    public AudioClip step4;
    public AudioClip step5;
    public AudioClip step6;
    public AudioClip step7;
    public AudioClip step8;
    public AudioClip step9;
    public AudioClip step10;
    public float walkVolume = 0.6f;
    public float turnVolume = 0.3f;
    public float stepVolume = 0.6f;

    private Array steps;

    public int curStep = 0;
    public string currentWalk = "bla";

    public void Start() {
        steps = new Array(new object[]{step1, step2, step3, step4, step5, step6, step7, step8, step9, step10});
    }

    public int aniFrame = 0;

    public void Update() {
        currentWalk = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().currentWalk;
        if (currentWalk != "nothing") {
            aniFrame = 0;
            getFrame(currentWalk);
        }
        // When currentWalk is "nothing", aniFrame still holds the value from the previous Update's
        // last getFrame call, and that value chooses the branch.
        if (aniFrame > 0) {
            stepVolume = walkVolume;
            if (currentWalk == "walk normal") {
                if (aniFrame == 19 || aniFrame == 39) playRandomStep();
            } else {
                if (aniFrame == 14 || aniFrame == 24) playRandomStep();
            }
        } else {
            stepVolume = turnVolume;
            getFrame("turn left");
            if (aniFrame == 35 || aniFrame == 63) playRandomStep();
            getFrame("turn right");
            if (aniFrame == 35 || aniFrame == 63) playRandomStep();
            getFrame("walk backwards");
            if (aniFrame == 18 || aniFrame == 43) playRandomStep();
        }
    }

    public void playRandomStep() {
        if (Random.value < 0.7f) {
            // Steps sound on 70% of calls; the int Range excludes its upper bound, so any of the
            // ten clips can play.
            curStep = Random.Range(0, steps.length);
            AudioSource.PlayClipAtPoint((AudioClip)steps[curStep], avatar.transform.position, stepVolume);
        }
    }

    public void getFrame(object aniName) {
        var aniLength = avatar.animation[(string)aniName].length;
        var aniTime = avatar.animation[(string)aniName].time;
        // Gives the frame within the current loop at 25 per second; length 1.6 and time 3.5 give
        // loop 2, remainder 0.3 and frame 7.
        var aniLoop = Mathf.Floor(aniTime / aniLength);
        aniFrame = (int)Mathf.Floor((aniTime - aniLoop * aniLength) * 25);
    }
}
