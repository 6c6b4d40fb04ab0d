/*
 * Once per real-time second, shows newObject while MonthCardController.INSTANCE.canReceiveNumber
 * is positive and hides it otherwise.
 */
using UnityEngine;

public class MonthCardButton : MonoBehaviour {

	public GameObject newObject;
	private float lastTime = -1f;
	void Update () {
		// Uses unscaled real time, so the one-second pace holds when Time.timeScale changes.
		if(Mathf.Abs(Time.realtimeSinceStartup-lastTime)>1f){
			lastTime = Time.realtimeSinceStartup;
			if(MonthCardController.INSTANCE.canReceiveNumber>0){
				if(!newObject.activeSelf){
					newObject.SetActive(true);
				}
			}else{
				if(newObject.activeSelf){
					newObject.SetActive(false);
				}
			}
		}
	}
}
