/*
 * Darkens the screen as the avatar walks on along z, then offers to quit. OnGUI first fades from
 * black down to the level for the avatar's start position, then tracks the avatar. Between
 * fadeStart and quitSpot the overlay follows its position, and past quitSpot a second fade runs up
 * to full black, sets askToQuit and shows the buttons.
 */
using UnityEngine;

public class Fade : MonoBehaviour{
    public float fadeSpeed = 0.15f;
    public GUIStyle totStyle;
    public Transform avatarPos;
    public int fadeStart = 35;
    public int quitSpot = 39;
    public float fadeVal = 1;
    int fadeDir = -1;
    float avatarFade = 1;
    float avatarZ;
    public bool askToQuit;
    public Texture fadeTexture;
    public Texture totUrl;
    public Texture buyTexture;
    bool nofade = true;
    bool fullVersion;

    public void Start() {
        setAvatarZ();
        setAvatarFade();
        fullVersion = GameObject.Find("Avatar").GetComponent<Death>().fullVersion;
    }

    public void OnGUI() {
        fullVersion = GameObject.Find("Avatar").GetComponent<Death>().fullVersion;
        if (fadeDir != 0) {
            // OnGUI runs for every event of a frame; the fade moves on the repaint alone.
            if (Event.current.type == EventType.Repaint) fadeVal += Time.deltaTime * fadeSpeed * fadeDir;
            // The fade down ends on reaching avatarFade; the fade up starts above it, since
            // avatarFade keeps its last value of at most 0.5, and ends past 1 with the quit
            // prompt.
            if (fadeVal <= avatarFade) {
                fadeVal = avatarFade;
                fadeDir = 0;
            } else if (fadeDir == 1) {
                if (fadeVal > 1.0f) {
                    fadeVal = 1.0f;
                    Debug.Log("Quit Game");
                    askToQuit = true;
                    if (!Application.isEditor) Screen.showCursor = true;
                }
            }
            drawFadeBox();
        } else {
            setAvatarZ();
            if (avatarZ > fadeStart) {
                if (avatarZ <= quitSpot) {
                    setAvatarFade();
                    fadeVal = avatarFade;
                    drawFadeBox();
                } else {
                    fadeDir = 1;
                }
            }
        }
    }
    public void setAvatarZ() {
        avatarZ = avatarPos.position.z;
    }

    public void setAvatarFade() {
        // Maps z linearly from 0 at fadeStart to 0.5 at quitSpot; with 35 and 39, z 37 gives (1 -
        // 2/4) * 0.5 = 0.25, and positions before fadeStart give negative values.
        avatarFade = (1 - (quitSpot - avatarZ) / (quitSpot - fadeStart)) * 0.5f;
    }

    public void drawFadeBox() {
        Color guiColor = GUI.color;
        guiColor.a = fadeVal;
        GUI.color = guiColor;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "", totStyle);
        if (askToQuit) {
            GameObject.Find("Interface/Credits").GetComponent<Credits>().enabled = false;
            // Only a build that is not the full version shows the purchase card, a screen-high
            // square centred horizontally, and its button, which opens a web page and quits.
            if (!fullVersion) {
                if (nofade) {
                    Graphics.DrawTexture(new Rect(Screen.width * .5f - (Screen.height * .5f), 0, Screen.height, Screen.height), buyTexture);
                } else {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), buyTexture, ScaleMode.ScaleToFit, true, 0);
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height * 0.75f, 256, 32), "Buy the full version of The Graveyard")) {
                    Application.OpenURL("http://studio.example/TheGraveyard/buy.html");
                    Application.Quit();
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height - 64, 128, 32), "Quit")) Application.Quit();
			// Restart reloads the current level.
			if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height - 64, 128, 32), "Restart")) Application.LoadLevel (Application.loadedLevelName);
        }
    }
}
