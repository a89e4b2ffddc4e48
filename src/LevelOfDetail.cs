/*
 * Hides child meshes whose z is more than 20 below the main camera's, except those tagged receive
 * shadows. Start collects the mesh filters and transforms once, so children added later are
 * ignored; Update recounts numberOfChildren while walking them.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LevelOfDetail : MonoBehaviour
{
	public int numberOfChildren = 0;
	public Transform mainCamera = null;
	public float cameraZ = 0;
	Array childMeshes = null;
	Array childTransforms = null;
	Array childObjects = null;
	public bool alwaysVisible = false;
	public virtual void Start()
	{
		childMeshes = (Array)gameObject.GetComponentsInChildren(typeof(MeshFilter));
		childTransforms = new Array();
		foreach (MeshFilter filter in childMeshes) childTransforms.Push(filter.transform);
	}
	
	public virtual void Update()
	{
		numberOfChildren = 0;
		cameraZ = mainCamera.position.z;
		MeshFilter mesh;
		IEnumerator childEnumerator;
		// Meshes and transforms are paired by index: each transform is its mesh filter's own.
		for (childEnumerator = childTransforms.GetEnumerator(); childEnumerator.MoveNext(); numberOfChildren++)
		{
			Transform childTransform = (Transform)childEnumerator.Current;
			mesh = (MeshFilter)childMeshes[numberOfChildren];
			alwaysVisible = mesh.CompareTag("receive shadows");
			if (!alwaysVisible)
			{
				// Example: with the camera at z 50, a child at z 29 is hidden but one at z 30 is
				// shown.
				if (cameraZ - childTransform.position.z > 20)
				{
					mesh.renderer.enabled = false;
					continue;
				}
			}
			mesh.renderer.enabled = true;
		}
	}
}
