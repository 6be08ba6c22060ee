/*
 * A pooled obstacle that attacks the player and registers hits. When the player enters its
 * trigger, it plays the attack animation and a sound. A solid collision reports a hit at the first
 * contact point, counts one carnivorous-plant objective, and turns off physics between each pair
 * of contacting colliders. The colliders from that hit are stored together with the player's
 * collider. When the pool makes the object Active again, ReactivateCollision restores them, so a
 * reused plant can hit the player again. Pool state changes reach StateChanged through the event
 * subscribed in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarnivorousPlant : MonoBehaviour
{
    CPoolObject mPoolObjScr;
    Animator    mAnimator;
    Transform   mTransform;
    /// <summary>
    /// The player's collider from the latest hit; ReactivateCollision pairs every stored collider
    /// with it.
    /// </summary>
    Collider    mPlayerCollider;
    float        mLaneWidth = 2f;
    /// <summary>
    /// Colliders from the last hit other than the player's collider. They are kept so their ignored
    /// pairing with the player can be undone on reuse. The list can hold duplicates when several
    /// contacts share a collider, which is harmless because re-enabling a pair twice has the same
    /// effect.
    /// </summary>
    List<Collider> _Colliders = new List<Collider>( );
    // Use this for initialization
    void Awake()
    {
        mTransform   = transform;
        mAnimator    = GetComponent<Animator>( );
        mPoolObjScr = GetComponent<CPoolObject>( );

        // Without a CPoolObject no state events arrive, so colliders ignored after a hit are never
        // restored.
        if( mPoolObjScr )
        {
            mPoolObjScr._StateChangeEvent += StateChanged;
        }
    }

    void OnCollisionEnter( Collision pCollision )
    {
        GameObject tGO = pCollision.gameObject;
        if( tGO.CompareTag( "Player" ) )
        {
            // On this side of the collision, pCollision.collider is the other object's collider,
            // which here is the player's.
            Collider tCollider = pCollision.collider;
            mPlayerCollider    = tCollider;
            // This guard keeps contacts[0] from throwing when the collision reports no contact
            // points.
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

                // Ignoring each contact pair stops further collision events between them, so the
                // hit is reported once and the player passes through.
                Physics.IgnoreCollision( tThisCollider, tOtherCollider, true );
            }

            // The objective key is the enum value's name as a string, built by concatenating it
            // with string.Empty.
            ObjectiveHandler.Instance.OnObjectiveUpdate( string.Empty + eObjectiveType.Obstacle_Carnivorous_Plant, 1 );
        }
    }

    void OnTriggerEnter( Collider other )
    {
        if( other.CompareTag( "Player" ) )
        {
            mAnimator.SetFloat( "TargetRelativePos", 0 );
            mAnimator.SetTrigger( "Attack" );
            CSoundManager.Instance.SFXPlayer.Play( "FR_CarnivorousPlant" );
        }
    }

    void OnTriggerExit( Collider other )
    {
        if( other.CompareTag( "Player" ) )
        {
            mAnimator.SetTrigger( "Idle" );
        }
    }

    void StateChanged( ePoolObjectState pState )
    {
        switch( pState )
        {
        case ePoolObjectState.InActive:
            {
                mAnimator.SetTrigger( "Idle" );
                break;
            }
        case ePoolObjectState.Active:
            {
                // Collisions are restored first, so a plant reused from the pool can hit the
                // player again.
                ReactivateCollision();
                // Setting Idle and then resetting it at once leaves no Idle trigger pending when
                // the plant becomes active.
                mAnimator.SetTrigger( "Idle" );
                mAnimator.ResetTrigger( "Idle" );
                break;
            }
        case ePoolObjectState.Consumed:
            {
                mAnimator.SetTrigger( "Idle" );
                break;
            }

        case ePoolObjectState.Free:
            {
                break;
            }
        }
    }

    void ReactivateCollision()
    {
        // There is nothing to restore if no hit happened since the last activation. The list is
        // still cleared when no player collider is known.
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
