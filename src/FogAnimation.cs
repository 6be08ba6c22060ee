using UnityEngine;

public enum eFogAnimationType {
	Sequence_Change = 0,
	Random_Change,
}

[System.Serializable]
public class FogAnimation {
	/// <summary>
	/// the duration
	/// </summary>
	public 	float 	_Duration 		= 1.0f;
	/// <summary>
	/// the color of the fog
	/// </summary>
	public 	Color 	_FogColor 		= new Color(1, 1, 1, 1);
	/// <summary>
	/// the fog start distance
	/// </summary>
	public 	float 	_FogStart		= 10;
	/// <summary>
	/// the fog end distance
	/// </summary>
	public 	float 	_FogEnd			= 90;
}

// animation set
[System.Serializable]
public class FogAnimationSet {
	/// <summary>
	/// The name of the set.
	/// </summary>
	public 	string 					_Name 			= "Default";
	/// <summary>
	/// The animations.
	/// </summary>
	public 	FogAnimation[]			_Animations;
	/// <summary>
	/// The type.
	/// </summary>
	public	eFogAnimationType		_Type;
}
