/*
 * Makes this object follow myParent each frame, in Update or LateUpdate as lateUpdate selects.
 */
using System;
using UnityEngine;

[Serializable]
public class Parent : MonoBehaviour
{
	public Transform myParent = null;
	public float xOffset = 0.0f;
	public float yOffset = 0.0f;
	public float zOffset = 0.0f;
	public bool lateUpdate = false;
	public bool fullParent = false;
	public virtual void Update()
	{
		if (!lateUpdate)
		{
			MoveChild();
		}
	}
	
	public virtual void LateUpdate()
	{
		if (lateUpdate)
		{
			MoveChild();
		}
	}
	
	public virtual void MoveChild()
	{
		// fullParent reparents in the hierarchy; otherwise position becomes the parent's position
		// minus the offset, ignoring rotation.
		if (fullParent)
		{
			transform.parent = myParent;
		}
		else
		{
			transform.position = myParent.position - new Vector3(xOffset, yOffset, zOffset);
		}
	}
}
