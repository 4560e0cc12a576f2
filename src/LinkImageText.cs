using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Text with links, &lt;a href=NAME&gt;label&lt;/a&gt;, and inline images, &lt;quad name=NAME .../&gt;.
/// A click on a link's label raises onHrefClick(NAME), on an image onImageClick(NAME).
/// </summary>
public class LinkImageText : Text, IPointerClickHandler
{
    private static readonly Regex TagRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)</a>|<quad name=([^>\s]+)[^>]*/>", RegexOptions.Singleline);

    public UnityEvent<string> onHrefClick = new UnityEvent<string>();
    public UnityEvent<string> onImageClick = new UnityEvent<string>();

    private class ClickArea
    {
        public string name;
        public bool isImage;
        public int start;
        public int end;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The shown text: a link shows its label, an image takes one glyph's place.
        List<ClickArea> areas = new List<ClickArea>();
        StringBuilder shown = new StringBuilder();
        int last = 0;
        foreach (Match match in TagRegex.Matches(text))
        {
            shown.Append(text, last, match.Index - last);
            bool isImage = match.Groups[3].Success;
            ClickArea area = new ClickArea { name = isImage ? match.Groups[3].Value : match.Groups[1].Value, isImage = isImage, start = shown.Length };
            shown.Append(isImage ? " " : match.Groups[2].Value);
            area.end = shown.Length;
            areas.Add(area);
            last = match.Index + match.Length;
        }
        shown.Append(text, last, text.Length - last);

        cachedTextGenerator.Populate(shown.ToString(), GetGenerationSettings(Vector2.zero));
        IList<UICharInfo> glyphs = cachedTextGenerator.characters;
        Vector2 local = eventData.position - (Vector2)transform.position;
        foreach (ClickArea area in areas)
        {
            for (int i = area.start; i < area.end; i++)
            {
                UICharInfo glyph = glyphs[i];
                if (local.x >= glyph.cursorPos.x && local.x < glyph.cursorPos.x + glyph.charWidth
                    && local.y <= glyph.cursorPos.y && local.y > glyph.cursorPos.y - fontSize)
                {
                    (area.isImage ? onImageClick : onHrefClick).Invoke(area.name);
                    return;
                }
            }
        }
    }
}
