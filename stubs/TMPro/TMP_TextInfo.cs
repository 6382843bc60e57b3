// Stand-in for TextMesh Pro's TMP_TextInfo, TMP_CharacterInfo, TMP_MeshInfo and TMP_LinkInfo: the character table of a text.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public bool isVisible;
        public int materialReferenceIndex;
        public int vertexIndex;
    }

    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
        public Color32[] colors32;
    }

    public struct TMP_LinkInfo
    {
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        internal string linkID;

        public string GetLinkID()
        {
            return linkID;
        }
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo;
        public TMP_MeshInfo[] meshInfo;
        public TMP_LinkInfo[] linkInfo;

        private static readonly Regex Tag = new Regex("<(/?)([a-zA-Z#]+)(?:=\"?([^\">]*)\"?)?[^>]*>");

        // Strips the rich-text tags, records the <link> spans and gives each visible character a quad of four vertices
        // in the single mesh, coloured with the text colour. The table is sized to the raw text, as TextMesh Pro's is.
        internal static TMP_TextInfo Parse(string text, Color32 color)
        {
            var characters = new List<TMP_CharacterInfo>();
            var links = new List<TMP_LinkInfo>();
            int openLink = -1;
            int visible = 0;
            int i = 0;
            while (i < text.Length)
            {
                Match tag = text[i] == '<' ? Tag.Match(text, i) : null;
                if (tag != null && tag.Success && tag.Index == i)
                {
                    if (tag.Groups[2].Value == "link")
                    {
                        if (tag.Groups[1].Value.Length == 0)
                        {
                            links.Add(new TMP_LinkInfo { linkID = tag.Groups[3].Value, linkTextfirstCharacterIndex = characters.Count });
                            openLink = links.Count - 1;
                        }
                        else if (openLink >= 0)
                        {
                            TMP_LinkInfo link = links[openLink];
                            link.linkTextLength = characters.Count - link.linkTextfirstCharacterIndex;
                            links[openLink] = link;
                            openLink = -1;
                        }
                    }
                    i += tag.Length;
                    continue;
                }
                bool isVisible = !char.IsWhiteSpace(text[i]);
                characters.Add(new TMP_CharacterInfo { isVisible = isVisible, vertexIndex = visible * 4 });
                if (isVisible)
                    visible++;
                i++;
            }

            var info = new TMP_TextInfo();
            info.characterCount = characters.Count;
            info.characterInfo = new TMP_CharacterInfo[Mathf.Max(text.Length, 1)];
            characters.CopyTo(info.characterInfo);
            info.linkInfo = links.ToArray();
            // Every vertex stays at the origin because no glyph is laid out here, while TextMesh
            // Pro places each quad from the font's glyph metrics, and all characters share this
            // one mesh where TextMesh Pro keeps one per material.
            var mesh = new TMP_MeshInfo { vertices = new Vector3[visible * 4], colors32 = new Color32[visible * 4] };
            for (int v = 0; v < mesh.colors32.Length; v++)
                mesh.colors32[v] = color;
            info.meshInfo = new[] { mesh };
            return info;
        }
    }
}
