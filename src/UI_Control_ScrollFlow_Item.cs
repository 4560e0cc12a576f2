using UnityEngine;

/// <summary>
/// One item of a scroll flow, handed to Lua by CallLuaWithScrollFlowItem.
/// </summary>
public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
}
