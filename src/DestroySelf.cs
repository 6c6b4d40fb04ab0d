/*
 * Destroys its own GameObject once destroyTime seconds of scaled game time have passed.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

	
	public float destroyTime = 0.2f;
	
	private float timer;
	
	void Update () {
		
		timer += Time.deltaTime;
		if(timer >= destroyTime)
		{
			Destroy(gameObject);
		}
	}
}
