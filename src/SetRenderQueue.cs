/*
 * Waits until the end of the first frame, then sets the inspector-given queue as the render queue
 * of the first material of this object's SkinnedMeshRenderer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;



/// <summary>
/// 给骨骼动画设置渲染队列顺序
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public int queue;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(SetQueue());

    }

    IEnumerator SetQueue()
    {
        yield return new WaitForEndOfFrame();
        SkinnedMeshRenderer meshRenderer = transform.GetComponent<SkinnedMeshRenderer>();
        if (meshRenderer != null)
        {
            // Renderer.materials hands back per-renderer material instances.
            meshRenderer.materials[0].renderQueue = queue;
        }
    }
}
