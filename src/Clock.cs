/*
 * Rings a chime from the system clock, shifted by minuteOffset. Each new hour rings its 12-hour
 * number of times, and each quarter, half and three-quarter mark rings once. Update compares each
 * reading with the one saved at the end of the previous frame, and Start seeds that saved reading.
 */
using UnityEngine;

public class Clock : MonoBehaviour{
	System.DateTime date;
	int hours = -1, minutes = -1, seconds = -1, previoushours = -1, previousminutes = -1, previousseconds = -1;
	public bool chime;
	public int chimecount;
	public bool quarter;
	public int minuteOffset = 0;
	float thisInterval;
	
	public void Start() {
		getTime();
		previousTime();
	}
	
	public void Update() {
		getTime();
		if(hours!=previoushours){
			chime = true;
            chimecount = 0;
		}
		if(minutes!=previousminutes){
			quarter = minutes==15 || minutes==30 || minutes==45;
			if(quarter) chime = true;
		}
        if (chime) {
            if (seconds != previousseconds) {
                // A ring falls on each new second divisible by five, so at three o'clock the hour
                // chime rings at :00, :05 and :10 and then the chimecount check stops it.
                thisInterval = seconds * 0.2f;
                if (thisInterval == Mathf.Round(thisInterval)) {
                    audio.Play();
                    chimecount++;
                    Debug.Log("ding");
                }
            }
            if (quarter) {
                chime = false;
                quarter = false;
            }
            if (chimecount >= hours) chime = false;
        }
		previousTime();
	}
	
	public void getTime() {
		date = System.DateTime.Now;
		date = date.AddMinutes(minuteOffset);
		
		hours = date.Hour;
		if(hours > 12) hours -= 12;
		if(hours == 0) hours = 12;
		minutes = date.Minute;
		seconds = date.Second;
	}
	
	public void previousTime(){
		previoushours = hours;
		previousminutes = minutes;
		previousseconds = seconds;
	}
	
	
	
	public void showTime(){
		Debug.Log(hours + ":" + minutes + ":" + seconds);
	}
	
	
}
