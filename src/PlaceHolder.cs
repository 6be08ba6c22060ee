/*
 * An editor marker describing what may be spawned at a spot: its type, shape, rotation offset,
 * speed, difficulty range and probability. In the scene view it draws itself as a gizmo in _Color
 * unless _Hide is set. Spheres use the smallest local scale axis as their radius, while the wire
 * cube uses the full local scale.
 */
using UnityEngine;

public class PlaceHolder : MonoBehaviour
{
    public ePlaceHolderObjectType _Type = ePlaceHolderObjectType.Road;
    public ePlaceHolderShape _Shape = ePlaceHolderShape.Shape_SolidSphere;

    public Vector3 _RotationOffset = new Vector3( 0, 0, 0 );
    public Color _Color = new Color( 1, 1, 1, 1 );
    public float _Speed = 18.0f;

    [Range( 1, 10 )]
    public int _MinDifficulty = 1;
    [Range( 1, 10 )]
    public int _MaxDifficulty = 1;

    [Range( 0, 1 )]
    public float _Probability = 1.0f;

    public bool _Hide = false;

    Mesh _Mesh;

    void OnDrawGizmos()
    {
        if( _Hide == false )
        {
            Vector3 tScale = this.transform.localScale;
            // Uses local scale, not world scale. Example: a scale of (2, 1, 3) draws a sphere of
            // radius 1.
            float tMinVal = Mathf.Min( tScale.x, tScale.y, tScale.z );
            Gizmos.color = _Color;

            switch( _Shape )
            {
            case ePlaceHolderShape.Shape_SolidSphere:
                Gizmos.DrawSphere( this.transform.position, tMinVal );
                break;
            case ePlaceHolderShape.Shape_WireCube:
                Gizmos.DrawWireCube( this.transform.position, this.transform.localScale );
                break;
            case ePlaceHolderShape.Shape_WireSphere:
                Gizmos.DrawWireSphere( this.transform.position, tMinVal );
                break;
            }
        }
    }
}
