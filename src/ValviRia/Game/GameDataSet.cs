using UnityEngine;
using ValviRia;
using XLua;

namespace ValviRia.Game
{
    [LuaCallCSharp(GenFlag.No)]
    public class GameDataSet
    {
        /// <summary>
        /// Every member is static; an instance holds nothing.
        /// </summary>
        public GameDataSet()
        {
        }

        /// <summary>
        /// 保存字符串类型的游戏数据
        /// </summary>
        /// <param name="tag">标签名字符串</param>
        /// <param name="value">要保存的字符串值</param>
        public static void SaveString (string tag, string value)
		{
			// PlayerPrefs writes stay in memory until Save or a normal quit; call Save after
			// changes that must survive a crash.
			PlayerPrefs.SetString(tag, value);
		}
	
		/// <summary>
		/// 读取指定的字符串类型的游戏数据
		/// 如果发生错误，则会返回一个默认值
		/// </summary>
		/// <returns>
		/// 返回读取的字符串类型游戏数据
		/// </returns>
		/// <param name='tag'>
		/// 要读取的数据的标签
		/// </param>
		/// <param name='defaultValue'>
		/// 默认值
		/// </param>
		public static string GetString(string tag, string defaultValue)
		{
			return PlayerPrefs.GetString(tag, defaultValue);
		}
	
		/// <summary>
		/// 保存浮点类型的游戏数据
		/// </summary>
		/// <param name='tag'>
		/// 要保存的游戏数据的标签
		/// </param>
		/// <param name='value'>
		/// 要保存的游戏数据的值
		/// </param>
		public static void SaveFloat (string tag, float value)
		{
			PlayerPrefs.SetFloat(tag, value);
		}
	
		/// <summary>
		/// 读取指定的浮点类型的游戏数据
		/// </summary>
		/// <returns>
		/// 返回读取的浮点类型的游戏数据
		/// </returns>
		/// <param name='tag'>
		/// 游戏数据的标签
		/// </param>
		/// <param name='defaultValue'>
		/// 默认值（如果发生错误，将会使用该值）
		/// </param>
		public static float GetFloat (string tag, float defaultValue)
		{
			return PlayerPrefs.GetFloat(tag, defaultValue);
		}
	
		/// <summary>
		/// 保存整数类型的游戏数据
		/// </summary>
		/// <param name='tag'>
		/// 要保存的游戏数据的标签
		/// </param>
		/// <param name='value'>
		/// 要保存的游戏数据的值
		/// </param>
		public static void SaveInt (string tag, int value)
		{
			PlayerPrefs.SetInt(tag, value);
		}
	
		/// <summary>
		/// 读取指定的整数类型的游戏数据
		/// </summary>
		/// <returns>
		/// 读取的游戏数据
		/// </returns>
		/// <param name='tag'>
		/// 游戏数据的标签
		/// </param>
		/// <param name='defaultValue'>
		/// 默认值（如果发生错误，则使用该默认值）
		/// </param>
		public static int GetInt (string tag, int defaultValue)
		{
			// Returns defaultValue, not zero, for an absent key.
			return PlayerPrefs.GetInt(tag, defaultValue);
		}
        /// <summary>
		/// 清除游戏数据
		/// </summary>
		public static void CleanUpGameData()
        {
            // Removes every key, including ones written by other code such as
            // CommonTool.GetIntPlayerPrefs; this cannot be undone.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static bool HasKey(string key)
        {
            // True for a key of any stored type.
            return PlayerPrefs.HasKey(key);
        }
    }

}
