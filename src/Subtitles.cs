/*
 * Shows timed lyric lines in a GUIText and an under-layer text, with the font, material and lyrics
 * chosen by languageID. Start splits the lyric asset and the shared timing asset into lines
 * matched by index. showSubtitles steps through the timing lines as song time passes, and OnGUI
 * copies the current line to both texts.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Subtitles : MonoBehaviour
{
	public GUIStyle subtitleStyle = null;
	public int languageID = 0;
	public Font[] titleFonts = null;
	public Material[] titleMaterials = null;
	public GameObject subtitlesUnder = null;
	public Font[] titleUnderFonts = null;
	public Material[] titleUnderMaterials = null;
	public TextAsset[] subtitles = null;
	public TextAsset lyrics = null;
	public TextAsset lyricsTime = null;
	Array lyricsTimes = null;
	Array lyricsLines = null;
	public int currentLine = -1;
	public float songTime = 0;
	public float songStart = 0;
	public float lineStart = 0;
	public float lineEnd = 1;
	public string lineText = string.Empty;
	public float avatarAudioVolume = 0;
	public string thisFullLine = string.Empty;
	public int numberOfLines = 0;
	public string theLine = string.Empty;
	bool windows;
	public virtual void Start()
	{
		guiText.font = titleFonts[languageID];
		guiText.material = titleMaterials[languageID];
		subtitlesUnder.guiText.font = titleUnderFonts[languageID];
		subtitlesUnder.guiText.material = titleUnderMaterials[languageID];
		lyrics = subtitles[languageID];
		lyricsLines = (Array)lyrics.text.Split(new char[] { '\n' });
		lyricsTimes = (Array)lyricsTime.text.Split(new char[] { '\n' });
		// For language 1 the under-layer is shifted slightly up and right.
		if (languageID == 1)
		{
			Vector3 underPosition = subtitlesUnder.transform.position;
			underPosition.x += 0.001f;
			underPosition.y += 0.001f;
			subtitlesUnder.transform.position = underPosition;
		}
		// One less than the number of timing entries; currentLine stops advancing once it reaches
		// this.
		numberOfLines = lyricsTimes.length - 1;
		songStart = GameObject.Find("Avatar").GetComponent<AvatarAnimation>().songStart;
	}
	
	public virtual void OnGUI()
	{
		guiText.text = theLine;
		((GUIText)GameObject.Find("Interface/Subtitles under").GetComponent(typeof(GUIText))).text = theLine;
	}
	
	public virtual void Update()
	{
		showSubtitles();
	}
	
	public virtual void showSubtitles()
	{
		if (((AudioSource)GameObject.Find("Avatar").GetComponent(typeof(AudioSource))).isPlaying)
		{
			// Song time restarts at zero whenever the avatar's audio stops.
			songTime += Time.deltaTime;
		}
		else
		{
			songTime = 0;
		}
		if (songTime < songStart)
		{
			currentLine = -1;
			theLine = string.Empty;
			lineStart = 0;
			lineEnd = 1;
		}
		else if (songTime > lineEnd)
		{
			theLine = string.Empty;
			if (currentLine < numberOfLines)
			{
				currentLine++;
				thisFullLine = (string)lyricsTimes[currentLine];
				string[] lineArray = thisFullLine.Split(new char[] { '\t' });
				// Timing entries hold tab-separated start and end stamps in minutes:tenths form;
				// 1:25 gives 60 + 2.5 = 62.5 seconds.
				string[] timeStampStartArray = lineArray[0].Split(new char[] { ':' });
				int timeStampStartMins = UnityBuiltins.parseInt(timeStampStartArray[0]);
				float timeStampStartSecs = 0.1f * UnityBuiltins.parseInt(timeStampStartArray[1]);
				lineStart = timeStampStartMins * 60 + timeStampStartSecs;
				string[] timeStampEndArray = lineArray[1].Split(new char[] { ':' });
				float timeStampEndMins = UnityBuiltins.parseFloat(timeStampEndArray[0]);
				float timeStampEndSecs = 0.1f * UnityBuiltins.parseInt(timeStampEndArray[1]);
				lineEnd = timeStampEndMins * 60 + timeStampEndSecs;
				lineText = (string)lyricsLines[currentLine];
			}
		}
		else if (songTime > lineStart)
		{
			theLine = lineText;
		}
	}
}
