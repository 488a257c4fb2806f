/*
 * Dissolves its own object but keeps its children, handing them to its parent, or to the scene
 * root when it has none.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetachChildrenAndDestroy : MonoBehaviour {
	
	void Start(){
		if (transform.parent == null) {
			transform.DetachChildren();
		}else{
			List<Transform> children = new List<Transform>();
			foreach(Transform child in transform)
				children.Add(child);
			foreach(Transform child in children)
				child.parent = transform.parent;
		}
		Destroy(gameObject);
	}
	
}
