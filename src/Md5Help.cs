/// <summary>
/// MD5 of a text, as lowercase hex; the routine is MD5Utils'.
/// </summary>
public static class Md5Help
{
    public static string Md5Sum(string input)
    {
        return ValviRia.Game.MD5Utils.EncodeText(input);
    }
}
