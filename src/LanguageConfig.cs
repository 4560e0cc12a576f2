/*
 * Maps a Lua table row to C# so one text entry can be read in each supported language.
 */
using XLua;

/// <summary>
/// 语言配置
/// </summary>
[CSharpCallLua]
public interface LanguageConfig//所有配置释放接口继承该接口
{
    int ID { get; set; }
    /// <summary>
    /// Key names the text entry, and each remaining string property holds its translation in one
    /// language.
    /// </summary>
    string Key { get; set; }
    string English { get; set; }
    string Ben { get; set; }
    string Guj { get; set; }
    string Hin { get; set; }
    string Mar { get; set; }
    string Tel { get; set; }
    string Ara { get; set; }
    string Por { get; set; }
    string Por_Br { get; set; }
    string Spa { get; set; }
    string Tur { get; set; }
    string Ind { get; set; }
    string Mal { get; set; }
    string Fra { get; set; }
    string Ch_Sim { get; set; }
    string Ch_Tra { get; set; }
}
