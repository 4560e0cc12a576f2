using UnityEngine;

/// <summary>
/// Owner of a looping list's cells (ScrollCell.Controller).
/// </summary>
public class ScrollLoopController : MonoBehaviour
{
}
