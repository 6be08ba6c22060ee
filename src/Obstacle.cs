/*
 * A plain pooled obstacle. A solid collision with the player broadcasts PlayerHitObstacle with the
 * first contact point, counts one Obstacle objective, and disables collision between each pair of
 * contacting colliders. The non-player colliders involved are stored together with the player's
 * collider. Active is the only pool state acted on: it undoes those ignores, so a reused obstacle
 * collides again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacle : MonoBehaviour
{
    CPoolObject mPoolObjScr;
    Transform   mTransform;
    Collider    mPlayerCollider;

    /// <summary>
    /// Colliders paired with the player during the last hit, not including the player's own
    /// collider.
    /// </summary>
    List<Collider> _Colliders = new List<Collider>( );

    // Use this for initialization
    void Awake()
    {
        mTransform  = transform;
        mPoolObjScr = GetComponent<CPoolObject>( );

        if( mPoolObjScr )
        {
            mPoolObjScr._StateChangeEvent += StateChanged;
        }
    }

    void StateChanged( ePoolObjectState pState )
    {
        switch( pState )
        {
        case ePoolObjectState.InActive:
            {
                break;
            }
        case ePoolObjectState.Active:
            {
                // Re-enables the collisions switched off by a hit on the previous use.
                ReactivateCollision();
                break;
            }
        case ePoolObjectState.Consumed:
            {
                break;
            }
        case ePoolObjectState.Free:
            {
                break;
            }
        }
    }

    void OnCollisionEnter( Collision pCollision )
    {
        GameObject tGO = pCollision.gameObject;
        if( tGO.CompareTag( "Player" ) )
        {
            Collider tCollider = pCollision.collider;
            // Stored so ReactivateCollision knows which collider to pair the saved ones with.
            mPlayerCollider    = tCollider;
            if( pCollision.contacts.Length > 0 )
            {
                tGO.BroadcastMessage( "PlayerHitObstacle", pCollision.contacts[0].point );
            }

            foreach( ContactPoint contact in pCollision.contacts )
            {
                Collider tThisCollider  = contact.thisCollider;
                Collider tOtherCollider = contact.otherCollider;

                if( tThisCollider != tCollider ) _Colliders.Add( tThisCollider );
                if( tOtherCollider != tCollider ) _Colliders.Add( tOtherCollider );

                // Once a pair is ignored, no further collision events arrive between those two
                // colliders.
                Physics.IgnoreCollision( tThisCollider, tOtherCollider, true );
            }

            ObjectiveHandler.Instance.OnObjectiveUpdate( string.Empty + eObjectiveType.Obstacle, 1 );
        }
    }

    void ReactivateCollision()
    {
        // If nothing was hit there is nothing to undo. Otherwise the list is emptied, so each
        // reactivation restores only the pairs from the most recent hit.
        if( _Colliders.Count > 0 )
        {
            if( mPlayerCollider != null )
            {
                for( int i = 0; i < _Colliders.Count; i++ )
                {
                    Physics.IgnoreCollision( _Colliders[i], mPlayerCollider, false );
                }
            }
            _Colliders.Clear();
        }
    }

    void OnDestroy()
    {
        _Colliders.Clear();
    }
}
