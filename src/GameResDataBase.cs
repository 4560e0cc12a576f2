using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource settings shipped with the game (Resources/GameResData.asset).
/// </summary>
public class GameResDataBase : ScriptableObject
{
    /// <summary>
    /// Asset servers of the inner network, asked in order.
    /// </summary>
    public List<string> InnerServerUrl;
    /// <summary>
    /// Asset servers of the outer network; each ends with '/', and EnterPoint adds dev/ or release/.
    /// </summary>
    public List<string> OutServerUrl;
    public string AssetResParentPath;
}
