/*
 * Declares a Lua-exposed singleton component whose CleanUpData override does nothing.
 */
using XLua;
using Bundle;
using UnityEngine;
using ValviRia.Game;

[LuaCallCSharp(GenFlag.No)]
public class GMTools : BaseMonoInstance<GMTools> {
    private bool IsShowGMStr = false;

    private string InputStr = string.Empty;

    public override void CleanUpData() {
    }
}
