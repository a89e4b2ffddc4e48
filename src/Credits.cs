/*
 * Plays the opening titles as a timed series of full-width texture cards, picked by languageID,
 * that each fade in over 2 seconds, hold, then fade out. Start fills parallel arrays indexed by
 * card. OnGUI advances the card on the clock and draws it, and GUIFade moves the shared alpha.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class Credits : MonoBehaviour{
	public GUIStyle creditsStyle;
	public int languageID;
	public Texture[] totTexture;
	public Texture[] titleTexture;
	public Texture[] authorTexture;
	public Texture[] instructTexture;
	
	float guiAlpha;
	public float creditsTime;
	public Array creditsLines;
	public Array creditsStart;
	public int currentLine = 0;
	public string creditsText = "";
	public float maxAlpha = 1;
	public float maxTime;
	public Array lineTimes;

	public Array creditsPositions;
	public Array textures;
	public Array creditsY;
	public Material textMaterial;
	public float textureHeight;
	
	private bool nofade = true;
	
	public void Start(){
		textures = new Array(new object[]{ totTexture[languageID], totTexture[languageID], titleTexture[languageID], authorTexture[languageID], instructTexture[languageID]});
		creditsLines = new Array();
        creditsLines[0] = string.Empty;
        creditsLines[1] = "Northwind Studio presents";
        creditsLines[2] = string.Empty;
        creditsLines[3] = "by Jane Doe & John Roe";
		creditsLines[4] = "Press ESC for credits and instructions.";
		
		creditsPositions = new Array();
		creditsPositions[0] = TextAnchor.UpperCenter;
		creditsPositions[1] = TextAnchor.UpperCenter;
		creditsPositions[2] = TextAnchor.MiddleCenter;
		creditsPositions[3] = TextAnchor.LowerCenter;
		creditsPositions[4] = TextAnchor.LowerCenter;
		
		
		creditsY = new Array();
		creditsY[0] = 0;
		creditsY[1] = Screen.height *-0.4f;
		creditsY[2] = 0;
		creditsY[3] = Screen.height *0.4f;
		creditsY[4] = Screen.height *0.4f;
		creditsStart = new Array();
		// These are the seconds since start at which each card appears. Entry 0 only sets the wait
		// before card 1, since nothing is drawn until the first fade. Card 4 shows from 80 until
		// 100, when the component disables itself.
		creditsStart[0] = 20;
		creditsStart[1] = 40;
		creditsStart[2] = 60;
		creditsStart[3] = 80;
		creditsStart[4] = 100;
		
		lineTimes = new Array();
		// Seconds each card holds at full alpha before fading out; card 1 fades in at 40, holds 5
		// and is gone by about 49.
		lineTimes[0] = 0;
		lineTimes[1] = 5;
		lineTimes[2] = 10;
		lineTimes[3] = 5;
		lineTimes[4] = 5;
	}
	
	public void OnGUI(){
		// OnGUI runs for every event of a frame; time counts on the repaint alone.
		if(Event.current.type == EventType.Repaint) creditsTime += Time.deltaTime;
		if(creditsTime > System.Convert.ToSingle(creditsStart[currentLine])){
			if(currentLine < (creditsLines.length-1)){
				currentLine++;
				
				creditsText = (string)creditsLines[currentLine];
				creditsStyle.alignment = (TextAnchor)creditsPositions[currentLine];
				StartCoroutine(GUIFade(0, maxAlpha, 2));
			}else{
				enabled = false;
				guiAlpha = 0;				
			}
		}
		Color guiColor = GUI.color;
		guiColor.a = guiAlpha;
		GUI.color = guiColor;
		if(guiAlpha > 0){
			
				if(nofade){
					// Scales the card to screen width keeping its aspect, so a 640x100 card on a
					// 1280-wide screen is 200 high; the 0.001 terms keep the ratio finite for a
					// zero width.
					textureHeight =  Mathf.Floor((Screen.width+0.001f)/(((Texture)textures[currentLine]).width+0.001f)*((Texture)textures[currentLine]).height);
					var h = (currentLine<2)? Screen.height * 0.05f:
							(currentLine==2)? Screen.height * 0.5f - textureHeight*0.5f:
								Screen.height* 0.95f - textureHeight;
								
					var rect = new Rect(0, h, Screen.width, textureHeight);
					Graphics.DrawTexture(rect, (Texture)textures[currentLine]);
				}else{
					GUI.DrawTexture(new Rect(0, System.Convert.ToSingle(creditsY[currentLine]), Screen.width, Screen.height), (Texture)textures[currentLine], ScaleMode.ScaleToFit, true, 0);
				}
				
		}
		// Exact equality works because GUIFade ends by setting guiAlpha to its end value, and
		// maxTime resets whenever the card is not at full alpha.
		if(guiAlpha == maxAlpha){
			if(Event.current.type == EventType.Repaint) maxTime += Time.deltaTime;
			if(maxTime > System.Convert.ToSingle(lineTimes[currentLine])){
				StartCoroutine(GUIFade(maxAlpha, 0, 2));
			}
		}else{
			maxTime=0;
		}
	}
	
	
	public IEnumerator GUIFade(float start, float end, float length) {
    
        var i = 0.0f;
        var rate = 1.0f/length;
        // i rises by deltaTime/length each frame, so the lerp spans length seconds.
        while (i <= 1.0f) {
            guiAlpha = Mathf.Lerp(start, end, i);
            yield return null;
            i += Time.deltaTime * rate;
        }
        guiAlpha = end;
    }
}
