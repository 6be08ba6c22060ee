using UnityEngine;

public class DynamicPlatform : MonoBehaviour
{
    Transform mTransform;
    public Vector3 _Speed = new Vector3( 0, 0, -1 );

    // Use this for initialization
    void Start()
    {
        mTransform = transform;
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

    // Update is called once per frame
    void Update()
    {
        mTransform.Translate( _Speed, Space.World );
    }
}
