/*
 * Serializable collider height, radius and center values for one player state.
 */
using UnityEngine;

[System.Serializable]
public class ColliderDataForState
{
    public ePlayerState _State;
    public float _Height;
    public float _Radius;
    public Vector3 _Center;
}
