using UnityEngine;

public class BlobShadow : MonoBehaviour
{

    public GameObject _ShadowPrefab;
    public Transform _LightSource;
    public LayerMask _LayerMask = ~0;
    public float _ShadowHoverHeight = 0.2f;
    public float _MaxShadowHeight = 10.0f;
    public bool _StaticHeight = true;

    Material mMat;
    Vector3 mShadowPosition = new Vector3(0f, 0f, 0f);
    Vector3 mLightSourcePos = new Vector3(0f, 0f, 0f);
    Transform mShadowObjectTransform;
    GameObject mShadowObject;
    Color mColor = new Color(1f, 1f, 1f, 1f);
    Ray mRay = new Ray();
    RaycastHit mRaycastHit = new RaycastHit();
    bool mbVisible = true;

    // tmp variables
    Vector3 tRayOrigin = new Vector3(0f, 10f, 0f);
    Vector3 tDownDirection = new Vector3(0f, -1f, 0f);
    Vector3 tTempPosition = new Vector3(0f, 0f, 0f);
    Vector3 tReverseNormal = new Vector3(0f, 0f, 0f);


    // Use this for initialization
    void Start()
    {
        // create shadow object

        mShadowObject = (GameObject)Instantiate(_ShadowPrefab, this.transform.position, _ShadowPrefab.transform.rotation);
        mShadowObjectTransform = mShadowObject.transform;
        mShadowObjectTransform.localScale = _ShadowPrefab.transform.localScale;
        mMat = mShadowObject.GetComponent<Renderer>().sharedMaterial;
    }


    // Update is called once per frame
    void LateUpdate()
    {
        mLightSourcePos = _LightSource.position;
        mShadowPosition = this.transform.position;

        mRay.origin = mLightSourcePos;
        tDownDirection.Set(mShadowPosition.x - mLightSourcePos.x, mShadowPosition.y - mLightSourcePos.y, mShadowPosition.z - mLightSourcePos.z);
        mRay.direction = tDownDirection;

        if (Physics.Raycast(mRay, out mRaycastHit, _MaxShadowHeight, _LayerMask))
        {
            Vector3 tTransformPos = this.transform.position;

            // get distance from point to hitpoint
            float tFinalShadowHeight = Mathf.Abs(tTransformPos.y - mRaycastHit.point.y) / _MaxShadowHeight;

            tTempPosition = mRaycastHit.point;
            tReverseNormal = mRaycastHit.normal;

            // turn shadow on if someone else forced it to be off
            if (!mbVisible)
            {
                mbVisible = true;

                mShadowObject.SetActive(true);
            }

            // if shadow grows with height
            if (!_StaticHeight)
            {
                // invert shadow height so it increases in opaqueness as it gets closer
                float tAlpha = 1.0f - tFinalShadowHeight;
                mColor.a = tAlpha;
                mMat.color = mColor;
            }

            // set shadow position and rotation
            tTempPosition.Set(tTempPosition.x + tReverseNormal.x * _ShadowHoverHeight, tTempPosition.y + tReverseNormal.y * _ShadowHoverHeight, tTempPosition.z + tReverseNormal.z * _ShadowHoverHeight);
            mShadowObjectTransform.position = tTempPosition;

            tReverseNormal.Set(tReverseNormal.x * -1.0f, tReverseNormal.y * -1.0f, tReverseNormal.z * -1.0f);
            mShadowObjectTransform.rotation = Quaternion.LookRotation(tReverseNormal);
        }
        else
        {
            // if shadow should be visible
            if (mbVisible)
            {
                mbVisible = false;

                // if cast shadow.. turn it off
                if (_StaticHeight)
                    mShadowObject.SetActive(false);
                // if no static height, just reduce shadow amount
                else
                {
                    mColor.a = 0.0f;
                    mMat.color = mColor;
                }
            }
        }
    }

    void OnDestroy()
    {
        if (mShadowObject != null)
            Destroy(mShadowObject);
    }

    public void DisableShadow()
    {
        mbVisible = false;
        mShadowObject.SetActive(false);
    }
}
