/*
 * Makes the player jump on contact. Whether the player hits this object as a solid collider or
 * enters it as a trigger, PlayerForceJump is broadcast to the player's game object and all of its
 * children.
 */
using UnityEngine;

public class BouncyMushroom : MonoBehaviour
{
    CPoolObject mPoolObjScr;
    Transform mTransform;
    // Use this for initialization
    void Awake()
    {
        mTransform   = transform;
        mPoolObjScr = GetComponent<CPoolObject>( );
    }

    void OnCollisionEnter( Collision other )
    {
        GameObject tGO = other.gameObject;
        if( tGO.CompareTag( "Player" ) )
        {
            tGO.BroadcastMessage( "PlayerForceJump" );
        }
    }

    void OnTriggerEnter( Collider other )
    {
        if( other.CompareTag( "Player" ) )
        {
            other.BroadcastMessage( "PlayerForceJump" );
        }
    }
}
