/*
 * Holds a reference to an ArsenalFeature and has no behavior.
 */
using UnityEngine;

public class MenuArsenal : MonoBehaviour
{
	public ArsenalFeature arsenalFeature;
}
