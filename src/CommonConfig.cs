/*
 * Maps a Lua table to an ID and per-language font paths, and declares a completion callback that
 * Lua can supply.
 */
using XLua;

[CSharpCallLua]
public interface CommonConfig //所有配置释放接口继承该接口
{
    int ID { get; set; }
    string FontPath{ get; set; }
    string EnglishFont { get; set; }
    string BenFont { get; set; }
    string GujFont { get; set; }
    string HinFont { get; set; }
    string MarFont { get; set; }
    string TelFont { get; set; }
}
[CSharpCallLua]
public delegate void CompleteDelegate();
