/*
 * Shows a full-screen instructions page, toggled by releasing Escape, with a version label and a
 * link button. OnGUI starts a GUIFade coroutine and applies the alpha it writes to GUI.color
 * before drawing; nothing is drawn at zero alpha.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Instructions : MonoBehaviour
{
	public GUIStyle instructionsStyle = null;
	public int languageID = 0;
	public Texture[] instructions = null;
	public Texture totUrl = null;
	public Material textMaterial = null;
	public float maxAlpha = 1.0f;
	bool nofade = true;
	public string versionNumber = "1.01";
	public string versionType = string.Empty;
	float fadeTime = 0;
	float guiAlpha = 0;
	public virtual void Start()
	{
		if (nofade)
		{
			fadeTime = 0;
		}
		else
		{
			fadeTime = 0.3f;
		}
		// Full or Trial comes from a property fetched by name from the Death component on the
		// object named Avatar.
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(GameObject.Find("Avatar").GetComponent("Death"), "fullVersion")))
		{
			versionType = "Full";
		}
		else
		{
			versionType = "Trial";
		}
	}
	
	public virtual void OnGUI()
	{
		if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Escape)
		{
			// Opening fades up from zero, shows the cursor outside the editor and disables the
			// credits; closing fades down from the current GUI alpha.
			if (0 >= guiAlpha)
			{
				StartCoroutine(GUIFade(0, maxAlpha, fadeTime));
				if (!Application.isEditor)
				{
					Screen.showCursor = true;
				}
				GameObject.Find("Interface/Credits").GetComponent<Credits>().enabled = false;
			}
			else
			{
				StartCoroutine(GUIFade(GUI.color.a, 0, fadeTime));
				if (!Application.isEditor)
				{
					Screen.showCursor = false;
				}
			}
		}
		Color guiColor = GUI.color;
		guiColor.a = guiAlpha;
		GUI.color = guiColor;
		if (0 < guiAlpha)
		{
			DrawInstructions();
		}
	}
	
	public virtual void DrawInstructions()
	{
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, instructionsStyle);
		GUI.Label(new Rect(5, Screen.height - 20, 200, 20), versionType + " " + versionNumber);
		if (nofade)
		{
			// With nofade set, the image is a square with the screen's height as its side, centred
			// horizontally.
			Graphics.DrawTexture(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, 0, Screen.height, Screen.height), instructions[languageID]);
		}
		else
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), instructions[languageID], ScaleMode.ScaleToFit, true, 0);
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height - 40, 256, 32), totUrl, instructionsStyle))
		{
			Application.OpenURL("http://studio.example");
		}
	}
	
	public virtual IEnumerator GUIFade(float start, float end, float length)
	{
		float i = 0;
		while (i <= 1)
		{
			guiAlpha = Mathf.Lerp(start, end, i);
			yield return null;
			// i advances by deltaTime divided by length, so a length of 0.3 takes about 0.3
			// seconds; a length of 0 makes i infinite after one frame, ending the loop with
			// guiAlpha at end.
			i += Time.deltaTime * (1 / length);
		}
		guiAlpha = end;
	}
}
