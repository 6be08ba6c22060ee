/*
 * Base component whose subclasses override Animate and StopAnimating.
 */
using UnityEngine;

public class ActionScript : MonoBehaviour
{
	void Start () { }
	void Update () { }

	public virtual void Animate () { }
	public virtual void StopAnimating () { }
}
