/*
 * Every interval seconds, moves this object to a random x between 100 and 199 on a randomly chosen
 * side, keeping y and z.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SoundsFromCity : MonoBehaviour
{
	public float stillTime = 0.0f;
	public int interval = 5;
	
	public virtual void Update()
	{
		stillTime += Time.deltaTime;
		if (stillTime > interval)
		{
			int setPosX = 100 + Random.Range(0, 100);
			int leftOrRight;
			if (Random.value < 0.5f)
			{
				leftOrRight = 1;
			}
			else
			{
				leftOrRight = -1;
			}
			Vector3 cityPosition = transform.position;
			cityPosition.x = setPosX * leftOrRight;
			transform.position = cityPosition;
			stillTime = 0;
		}
	}
}
