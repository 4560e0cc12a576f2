/*
 * Delegates that test or convert the Lua stack value at an index.
 */
namespace XLua
{
	using System;

	public delegate bool ObjectCheck(IntPtr L, int idx);

	public delegate object ObjectCast(IntPtr L, int idx, object target);
}
