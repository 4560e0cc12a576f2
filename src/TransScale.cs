using UnityEngine;

public class TransScale : MonoBehaviour
{

    public float scaleNum;

    // Use this for initialization
    void Awake()
    {

        // Uniform on all axes; a scaleNum of 0 shrinks the object to nothing.
        transform.localScale = Vector3.one * scaleNum;
    }

}
