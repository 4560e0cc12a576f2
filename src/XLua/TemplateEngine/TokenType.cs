/*
 * Classifies template tokens as code, evaluated expression, or plain text.
 */
namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code = 0,
        Eval = 1,
        Text = 2
    }
}
