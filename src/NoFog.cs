/*
 * Turns global fog off while this camera renders, then back on afterward.
 */
using System;
using UnityEngine;

[Serializable]
public class NoFog : MonoBehaviour
{
	public virtual void OnPreRender()
	{
		RenderSettings.fog = false;
	}
	
	public virtual void OnPostRender()
	{
		RenderSettings.fog = true;
	}
}
