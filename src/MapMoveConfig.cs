/*
 * Exposes a Lua table of map bounds and camera speed to C#.
 */
using XLua;
[CSharpCallLua]
public interface MapMoveConfig //所有配置释放接口继承该接口
{
    int ID { get; set; }
    int mapLeft { get; set; }
    int mapRight { get; set; }
    int cameraSpeed { get; set; }

}
