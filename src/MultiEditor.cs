/*
 * Holds one editable float value and has empty Start and Update methods.
 */
using UnityEngine;

public class MultiEditor : MonoBehaviour {
	
	public float valu1;
	
	
	
	void Start () {
	
	}
	
	
	
	void Update () {
	
	}
}
