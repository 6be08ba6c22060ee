using UnityEngine;

public class ObjectMove : MonoBehaviour
{
    public Vector3 _MoveVector = new Vector3( 0, 0, 10 );
    // Use this for initialization
    void Start()
    {
    }

    void OnBecameVisible()
    {
        transform.parent = null;
    }

    void OnBecameInvisible()
    {
        Destroy( gameObject );
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate( _MoveVector * Time.deltaTime );
    }
}
