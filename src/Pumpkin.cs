/*
 * An obstacle that hops in arcs and handles player hits. Start stores only its own position as the
 * target, so each hop begins and ends there, giving an in-place bounce _JumpHeight high that lasts
 * mfJumpTime seconds. Update advances a completion value from 0 to 1, OnCompletion turns that
 * value into a position, and JumpToNextPos sets up the following hop. A solid collision with the
 * player reports the hit, counts one Obstacle objective, plays a laugh, and ignores collisions
 * between contacting colliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pumpkin : MonoBehaviour
{
    public enum ePumpkinMotion
    {
        Middle,
        Left,
        Left_Left,
        Left_Right_Right,
        Right,
        Right_Right,
        Right_Left_Left,
    }

    public ePumpkinMotion _Motion = ePumpkinMotion.Middle;

    Collider    mPlayerCollider;

    List<Collider> _Colliders = new List<Collider>( );

    /// <summary>
    /// The hop targets, cycled through by miJumpPosIndex.
    /// </summary>
    Vector3[]       mJumpPositions;               //Jump location
    float           mfCount             = 0;            //Update count
    float           mfCompletion        = 0;
    int             miJumpPosIndex      = 0;          //Jump location index
    bool            mbAnimate           = false;

    public float    _JumpHeight         = 5;
    public float    _LaneWidth          = 2;

    Vector3         mStartPos           = new Vector3( 0, 0, 0 );
    Vector3         mCurPos             = new Vector3( 0, 0, 0 );
    Vector3         mDiffPos            = new Vector3( 0, 0, 0 );
    float            mfJumpTime          = 1;

    // Use this for initialization
    void Start()
    {
        mJumpPositions = new Vector3[1];
        mJumpPositions[0] = transform.position;
        miJumpPosIndex = 0;
        JumpToNextPos();
    }

    // Update is called once per frame
    void Update()
    {
        if( mbAnimate == true )
        {
            mfCount += Time.deltaTime;
            // Example: with mfJumpTime 1 and a deltaTime of 0.25, completion goes 0.25, 0.5, 0.75,
            // 1.0, and then a new hop starts.
            mfCompletion = mfCount / mfJumpTime;

            if( mfCompletion >= 1 )
            {
                // Clamping lands the pumpkin exactly on the end of the arc; any time past 1 is
                // dropped when the count resets.
                mfCompletion = 1;
                OnCompletion( mfCompletion );

                mfCount = 0;
                JumpToNextPos();
            }
            else
            {
                OnCompletion( mfCompletion );
            }
        }
    }

    void OnCompletion( float tPercent )
    {
        // Horizontal motion is a linear blend from mStartPos toward the target by mDiffPos.
        mCurPos.Set( mDiffPos.x * tPercent, mDiffPos.y * tPercent, mDiffPos.z * tPercent );
        mCurPos.Set( mCurPos.x + mStartPos.x, mCurPos.y + mStartPos.y, mCurPos.z + mStartPos.z );

        // The height is replaced by a sine arc that ignores mDiffPos.y, so every hop ends at the
        // start height. Example: at 0.5, sin(90°) is 1, giving the peak at mStartPos.y +
        // _JumpHeight.
        mCurPos.y = mStartPos.y + ( _JumpHeight * Mathf.Sin( Mathf.Deg2Rad * ( 180 * tPercent ) ) );

        transform.position = mCurPos;
    }

    void JumpToNextPos()
    {
        miJumpPosIndex++;
        // The modulo wraps the index. With one position, (0 + 1) % 1 is 0, so the target never
        // changes.
        miJumpPosIndex %= mJumpPositions.Length;

        // Each hop starts from where the pumpkin actually is.
        mStartPos = transform.position;

        Vector3 tEndPos = mJumpPositions[miJumpPosIndex];

        mDiffPos = tEndPos - mStartPos;
        mbAnimate = true;
    }

    void OnCollisionEnter( Collision pCollision )
    {
        GameObject tGO = pCollision.gameObject;
        if( tGO.CompareTag( "Player" ) )
        {
            Collider tCollider  = pCollision.collider;
            Collider tSelfCollider = GetComponent<Collider>();

            mPlayerCollider = tCollider;
            if( pCollision.contacts.Length > 0 )
            {
                tGO.BroadcastMessage( "PlayerHitObstacle", pCollision.contacts[0].point );
            }

            foreach( ContactPoint contact in pCollision.contacts )
            {
                Collider tThisCollider  = contact.thisCollider;
                Collider tOtherCollider = contact.otherCollider;

                // Every non-player collider touched is remembered, so the ignored pair can be
                // re-enabled.
                if( tThisCollider != tCollider ) _Colliders.Add( tThisCollider );
                if( tOtherCollider != tCollider ) _Colliders.Add( tOtherCollider );

                // Ignoring the pair stops further collision events, so the hit is reported once.
                Physics.IgnoreCollision( tThisCollider, tOtherCollider, true );
            }

            ObjectiveHandler.Instance.OnObjectiveUpdate( string.Empty + eObjectiveType.Obstacle, 1 );
            CSoundManager.Instance.SFXPlayer.Play( "FR_Pumpkin_Laugh" );
        }
    }

    /// <summary>
    /// Re-enables collision between each stored collider and the last player collider, then empties
    /// the list.
    /// </summary>
    void ReactivateCollision()
    {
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
