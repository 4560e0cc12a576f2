namespace Service
{
    [XLua.CSharpCallLua]
    public delegate void NetMessageDelegate(NetCallBackMessage data);

    /// <summary>
    /// A message from the server, handed to Lua by NetMessageDelegate.
    /// </summary>
    public class NetCallBackMessage
    {
    }

    public delegate void ByteBufferDelegate(ushort count,byte[] bytes);

    public delegate void ConnetServerDelegate(bool sucess);

    [XLua.LuaCallCSharp]
    public enum NetMsgParseStatus
    {
        Pause,
        Play,
    }

    [XLua.LuaCallCSharp]
    public enum TcpStatus
    {
        /// <summary>
        /// None is 0, so a fresh TcpStatus starts as None, not Disconnet.
        /// </summary>
        None,
        Connecting,
        Connected,
        Disconnet,
    }
}
