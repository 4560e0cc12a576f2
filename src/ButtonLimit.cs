/*
 * Stops repeated clicks. On a click, every Graphic on this object and its children stops receiving
 * raycasts, and a coroutine turns them back on after limitTime seconds. OnEnable also turns them
 * on, because deactivating the object halts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//点击事件后，多少秒后重新激活BTN
public class ButtonLimit:EventTrigger
{
    
    /// <summary>
    /// Lockout length in seconds; a negative value is clamped to 0 when the coroutine runs.
    /// </summary>
    public float limitTime = 0.5f;
    private Graphic[] imageGroup;
    private Image img;
    private RawImage rawImage;
    
    # region  继承于unity的方法
    void OnEnable()
    {
        for (int i = 0; i < imageGroup.Length; i++)
        {
            imageGroup[i].raycastTarget = true;
        }
    }

    void Awake()
    {
        imageGroup = transform.GetComponentsInChildren<Graphic>();
    }
    #endregion

    public override void OnPointerClick(PointerEventData eventData)
    {
        for (int i = 0; i < imageGroup.Length; i++)
        {
            imageGroup[i].raycastTarget = false;
        }

        // Unity cannot start a coroutine on an inactive object, so in that case raycasts stay off
        // until OnEnable.
        if (gameObject.activeInHierarchy)
            StartCoroutine(SetBtnActive());
    }

    private IEnumerator SetBtnActive()
    {
        if(limitTime < 0)
            limitTime = 0;
        yield return new WaitForSeconds(limitTime);

        for (int i = 0; i < imageGroup.Length; i++)
        {
            imageGroup[i].raycastTarget = true;
        }
    }
}
