/*
 * Lazily creates a single persistent FontHelp on its own GameObject and uses it as a font cache.
 * GetFontByName loads each font once from basePath plus the name through CommonTool.LoadResource,
 * then returns the stored instance on later calls for the same name.
 */
using Bundle;
using ValviRia;
using UnityEngine;
using XLua;
using System.Collections.Generic;

namespace ValviRia.Game
{
    [LuaCallCSharp(GenFlag.No)]
    public class FontHelp : MonoBehaviour
    {
        const string basePath = "ValviRia/GameResources/Font/";
        private static FontHelp _instance;
        #region 单例及构造函数
        private FontHelp()
        {
        }

        /// <summary>
        /// 得到单例
        /// </summary>
        public static FontHelp Instance
        {
            get
            {
                // The first access builds the object and marks it to survive scene loads. Because
                // Unity's null check treats a destroyed object as null, the object is also rebuilt
                // after it is destroyed.
                if (_instance == null)
                {
                    GameObject go = new GameObject("FontHelp");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<FontHelp>();
                }
                return _instance;
            }
        }
        #endregion
        private Dictionary<string, Font> _fontDic;

        /// <summary>
        /// 根据字体名字得到字体
        /// </summary>
        /// <param name="fontName">字体名字</param>
        /// <returns>字体</returns>
        public Font GetFontByName(string fontName)
        {
            if (_fontDic == null)
            {
                _fontDic = new Dictionary<string, Font>();
            }

            // 字典中已经存在此字体，则直接返回。
            if (_fontDic.ContainsKey(fontName))
            {
                return _fontDic[fontName];
            }
            Font tempfont = CommonTool.LoadResource(basePath+fontName, LoadBundleType.ttf) as Font;
            // A failed load caches null as well, so later calls for that name return null without
            // trying to load again.
            _fontDic.Add(fontName, tempfont);
            return tempfont;
        }
    }
}
