/*
 * Each LateUpdate rotates this object by headRot degrees about its local x axis.
 */
using System;
using UnityEngine;

[Serializable]
public class Look : MonoBehaviour
{
	public int readyToSit = 1;
	public int headRot = 100;
	public virtual void LateUpdate()
	{
		transform.Rotate(headRot, 0, 0);
	}
}
