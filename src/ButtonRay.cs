/*
 * Makes the Image on this object ignore hits on pixels whose alpha is below threshold, so its
 * transparent areas do not take clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRay :MonoBehaviour
{
    public float threshold = 0.6f;
    private Image _image;
    
    // Use this for initialization
    void Start ()
    {
        _image = GetComponent<Image>();
        if (_image)
        {
            _image.alphaHitTestMinimumThreshold =threshold;
        }
    }
}
