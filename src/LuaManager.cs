using System.Text;
using XLua;

/// <summary>
/// Owns the game's one Lua environment; require finds Lua files through CommonTool.LoadLuaFile.
/// </summary>
public class LuaManager
{
    private static LuaManager _instance;

    public static LuaManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LuaManager();
            }
            return _instance;
        }
    }

    public LuaEnv LuaEnv { get; private set; }

    private LuaManager()
    {
        LuaEnv = new LuaEnv();
        LuaEnv.AddLoader(LoadLuaFile);
    }

    private static byte[] LoadLuaFile(ref string filepath)
    {
        string text = CommonTool.LoadLuaFile(filepath, true);
        return string.IsNullOrEmpty(text) ? null : Encoding.UTF8.GetBytes(text);
    }

    public object[] DoString(string chunk, string chunkName)
    {
        return LuaEnv.DoString(chunk, chunkName);
    }
}
