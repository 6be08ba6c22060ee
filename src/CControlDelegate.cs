/*
 * Base receiver; subclasses override OnControlReceived to handle a control id.
 */
using UnityEngine;

public class CControlDelegate : MonoBehaviour {
	
	public virtual void OnControlReceived (int pControlId)  {
	
	}
}
