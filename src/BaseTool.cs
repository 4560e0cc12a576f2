/// <summary>
/// 移动端根据实现打包时需要引用的功能类
/// 每个功能类都需继承本类
/// </summary>
public interface BaseTool
{
    /// <summary>
    /// Adding a member here breaks every implementation until it adds one too.
    /// </summary>
    void Vibrate();
    void Copy(string content);
    string GetText();
    void Login();
    void LoginOut();
}
