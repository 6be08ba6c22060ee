/*
 * A spinning coin that rotates by _Rotation every enabled frame and stops updating while no camera
 * sees it. On player contact it broadcasts CoinCollected and marks its pool object Consumed.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    CPoolObject mPoolObjScr;
    Transform mTransform;
    public Vector3 _Rotation   =  new Vector3( 0, 1, 0 );

    // Use this for initialization
    void Start()
    {
        mTransform   = transform;
        mPoolObjScr = GetComponent<CPoolObject>( );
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
            other.BroadcastMessage( "CoinCollected" );
            mPoolObjScr.State = ePoolObjectState.Consumed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is a fixed step per frame, not scaled by time, so the spin speed follows
        // the frame rate.
        mTransform.Rotate( _Rotation );
    }
}
