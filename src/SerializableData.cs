/*
 * Plain data classes the scenes fill in and the scripts read.
 */
using UnityEngine;

[System.Serializable]
public class WayPointData
{
	public int			_Difficulty;
	public WayPoints	_WayPoints;
}

[System.Serializable]
public class GlowBugData
{
}

/// <summary>
/// One stored layout of a RectTransform and its GUIItem colour, with the time, delay and easing
/// curve GUIAnimator uses to tween to it.
/// </summary>
[System.Serializable]
public class GUIAnimationState
{
	public eAnimatedStateType	_AnimatedStateType;
	public float				_AnimationTime;
	public float				_Delay;
	public Vector3				_Position;
	public Vector2				_Size;
	public Vector2				_AnchorMin;
	public Vector2				_AnchorMax;
	public Vector2				_Pivot;
	public Vector3				_Rotation;
	public Vector3				_Scale;
	public Color				_Color;
	public AnimationCurve		_Curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
}
