/*
 * An obstacle that moves by _Speed and spins by _Rotation in world space each frame, but only
 * while a camera sees it. A player entering its trigger is sent PlayerHitObstacle with no contact
 * point.
 */
using UnityEngine;

public class DynamicObstacle : MonoBehaviour
{
    CPoolObject mPoolObjScr;
    Transform mTransform;
    public Vector3 _Speed = new Vector3( 0, 0, -1 );
    public Vector3 _Rotation = new Vector3( 0, 1, 0 );

    // Use this for initialization
    void Start()
    {
        mTransform   = transform;
        mPoolObjScr = GetComponent<CPoolObject>( );
        // Starts disabled, so the obstacle stays still until OnBecameVisible turns Update on.
        this.enabled = false;
    }

    void OnBecameVisible()
    {
        this.enabled = true;
    }

    void OnBecameInvisible()
    {
        this.enabled = false;
    }

    void OnTriggerEnter( Collider other )
    {
        if( other.tag == "Player" )
        {
            other.BroadcastMessage( "PlayerHitObstacle" );
        }
    }

    // Update is called once per frame
    void Update()
    {
        mTransform.Rotate( _Rotation, Space.World );
        // This per-frame step is not multiplied by Time.deltaTime, so the movement speed depends
        // on the frame rate.
        mTransform.Translate( _Speed, Space.World );
    }
}
