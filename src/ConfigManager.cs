using System.Collections.Generic;
using XLua;

/// <summary>
/// The game's configs, read from Lua config tables through their CSharpCallLua interfaces.
/// </summary>
public class ConfigManager : BaseMonoInstance<ConfigManager>
{
    const string MapMoveConfigFile = "ValviRia/GameResources/Config/MapMoveConfig";

    private Dictionary<int, MapMoveConfig> _mapMoveConfigDic;

    /// <summary>
    /// MapMoveConfig entries by their key in the Lua table; read again after CleanUpData.
    /// </summary>
    public Dictionary<int, MapMoveConfig> MapMoveConfigDic
    {
        get
        {
            if (_mapMoveConfigDic == null)
            {
                _mapMoveConfigDic = new Dictionary<int, MapMoveConfig>();
                LuaTable configs = LuaManager.Instance.DoString("return require '" + MapMoveConfigFile + "'", MapMoveConfigFile)[0] as LuaTable;
                configs.ForEach<int, MapMoveConfig>((id, config) => _mapMoveConfigDic[id] = config);
            }
            return _mapMoveConfigDic;
        }
    }

    public override void CleanUpData()
    {
        _mapMoveConfigDic = null;
    }
}
