/// <summary>
/// 排版方向
/// </summary>
public enum TextType
{
    /// <summary>
    /// Horizontal is 0, so an unset TextType means horizontal layout.
    /// </summary>
    Horizontal,   //横向排版
    Vertical,    //纵向排版
}
