using UnityEngine;

public class GlowBug : MonoBehaviour
{
    public GlowBugData _data;
    public float _Speed;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
