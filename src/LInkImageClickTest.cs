/*
 * Logs the name passed by a LinkImageText's link or image click events. Awake replaces any
 * inspector value of textPic with the sibling component. Listeners are added on enable and removed
 * on disable, so repeated toggling never attaches them twice.
 */
using UnityEngine;

public class LInkImageClickTest : MonoBehaviour {

    public LinkImageText textPic;

    private void Awake()
    {
        textPic = GetComponent<LinkImageText>();
    }

    void OnEnable()
    {
        textPic.onHrefClick.AddListener(OnHrefClick);
        textPic.onImageClick.AddListener(OnImageClick);
    }

    void OnDisable()
    {
        textPic.onHrefClick.RemoveListener(OnHrefClick);
        textPic.onImageClick.RemoveListener(OnImageClick);
    }

    void OnHrefClick(string hrefName)
    {
        Debug.Log("点击了 " + hrefName);
    }

    void OnImageClick(string hrefName)
    {
        Debug.Log("点击了 " + hrefName);
    }
}
