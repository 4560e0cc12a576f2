/*
 * A scroll-list cell driven by Lua that holds its controller, data object, index and a parent Lua
 * table. It passes them to a Lua function named "ConfiureCellData", which is looked up after the
 * cell's Lua file runs.
 */
using UnityEngine;
/// <summary>
/// 刷新刷皮肤
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ScrollCell : LuaComponent
{
    ScrollLoopController controller = null;
    // 应该是XLua.LuaTable
    object dataObject = null;
    int dataIndex = 0;

    XLua.LuaTable parentLuaTable;

    XLua.LuaFunction ConfiureCellDataCall;
    public object DataObject
    {
        get { return dataObject; }
        // Assigning here invokes the Lua callback. init only stores the values and does not call
        // it.
        set { dataObject = value; configureCellData(); }
    }

    public int DataIndex { get { return dataIndex; } }
    public ScrollLoopController Controller { get { return controller; } }

    public void init(ScrollLoopController controller, object data, int index, XLua.LuaTable param)
    {
        this.controller = controller;
        this.dataObject = data;
        this.dataIndex = index;
        parentLuaTable = param;
    }

    protected override void RunLuaFile(string luaFile)
    {
        base.RunLuaFile(luaFile);
        // The lookup happens only after the base class runs the file. Until then the callback is
        // null and configureCellData does nothing.
        LuaModule.Get<string, XLua.LuaFunction>("ConfiureCellData", out ConfiureCellDataCall);
    }

    public virtual void configureCellData()
    {
        if (ConfiureCellDataCall != null)
        {
            // Arguments go to Lua in the order index, data, parent table.
            ConfiureCellDataCall.Call(DataIndex, dataObject, parentLuaTable);
        }
    }


}
