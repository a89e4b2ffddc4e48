/*
 * At start, turns off shadow casting and receiving on every renderer under this object, then
 * re-enables receiving on every scene object tagged receive shadows, each of which needs a
 * renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class Shadows : MonoBehaviour
{
	public virtual void Start()
	{
		Component[] renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer r = (Renderer)renderers[i];
			r.castShadows = false;
			r.receiveShadows = false;
		}
		GameObject[] shadowReceivers = GameObject.FindGameObjectsWithTag("receive shadows");
		for (int i = 0; i < shadowReceivers.Length; i++)
		{
			GameObject mesh = shadowReceivers[i];
			mesh.renderer.receiveShadows = true;
		}
	}
}
