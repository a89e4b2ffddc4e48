/*
 * Kills the avatar, in the full version at random while it sits, and stores the death in
 * PlayerPrefs so the next run starts dead; running in the editor clears it at start. Dying runs
 * removeLife, which switches off the avatar's control, animation and face components and, in the
 * restart version, calls restart after 120 seconds.
 */
using UnityEngine;
using System.Collections;

public class Death : MonoBehaviour{
	public bool dead;
	public bool fullVersion;
	public bool restartVersion;
	public bool startedDead;
	public GameObject avatar;
	public float dieTime = 0;
	public int dieInterval = 10;
	public float dieProbability = 0.03f;
	
	
	public void Start(){
		if(Application.isEditor){
			PlayerPrefs.SetInt("Dead",0);
		}else if(fullVersion && PlayerPrefs.GetInt("Dead") == 1){
			dead = true;
			startedDead = true;
		}
		avatar.animation["dead"].wrapMode = WrapMode.ClampForever;
		avatar.animation["die"].wrapMode = WrapMode.ClampForever;
		avatar.animation["die"].layer = 2;
	}
	
	public void Update(){
		// The dead branch runs once, since this component then disables itself; a dead avatar
		// beyond z 10 is moved to a fixed spot and posed dead.
		if(dead){
			if(transform.position.z > 10){
				StartCoroutine(removeLife());
				transform.position = new Vector3(1.1f,0.1f, 5);
				transform.rotation = Quaternion.Euler(0,180,0);
				avatar.animation.Play("dead");
				
			}
			GetComponent<Death>().enabled = false;
		}else{
			if(fullVersion){
				var sitTime = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().sitTime;
				if(sitTime > 10){
					dieTime += Time.deltaTime;
					// Past 10 seconds of sitting, one roll is made per dieInterval seconds of
					// sitting time, so the defaults give a 3% chance every 10 seconds.
					if(dieTime > dieInterval){
						if(Random.value < dieProbability){
							avatar.animation.CrossFade("die");
							avatar.animation.CrossFade("empty");
							StartCoroutine(removeLife());
							dead = true;
						}
						dieTime = 0;
					}
				}
			}
		}
	}
	
	public IEnumerator removeLife(){
		((Behaviour)GetComponent("AvatarControl")).enabled = false;
		((Behaviour)GetComponent("AvatarAnimation")).enabled = false;
		((Behaviour)GetComponent("AvatarFace")).enabled = false;
		PlayerPrefs.SetInt("Dead",1);
		yield return new WaitForSeconds(120);
		if(restartVersion){
			Component system = GameObject.Find("_System").GetComponent("Systeem");
			system.GetType().GetMethod("restart").Invoke(system, null);
		}
	}
}
