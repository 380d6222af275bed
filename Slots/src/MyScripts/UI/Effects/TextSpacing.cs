/*
 * Widens the gaps between characters of a UI Text by moving mesh vertices to the right. ModifyMesh
 * reads the mesh as a triangle stream of six vertices per character and uses Line to find each
 * text line's vertex range from the newline-split string. It moves each character after the first
 * by _textSpacing times its index within the line, then writes the moved corners back to the quad
 * vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1.0f;


    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
            return;
        Text text = GetComponent<Text>();
        if (text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }
        
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        string[] strs = text.text.Split('\n');
        Line[] lines = new Line[strs.Length];
        for (int n = 0; n < lines.Length; ++n)
        {
            if (n == 0)
                lines[n] = new Line(0, strs[n].Length + 1);
            else if (n > 0 && n < lines.Length - 1)
                lines[n] = new Line(lines[n - 1].EndVertexIndex + 1, strs[n].Length + 1);
            else
                lines[n] = new Line(lines[n - 1].EndVertexIndex + 1, strs[n].Length);
        }

        for(int i = 0; i < lines.Length; ++i)
        {
            // Starts six vertices in, so the first character of each line stays put. For example,
            // j = start+13 moves by 2 * _textSpacing.
            for(int j = lines[i].StartVertexIndex + 6; j <= lines[i].EndVertexIndex; ++j)
            {
                if (j < 0 || j >= verts.Count)
                    continue;

                UIVertex v = verts[j];
                v.position += new Vector3(_textSpacing * ((j -lines[i].StartVertexIndex) / 6),0,0);
                verts[j] = v;
                // Maps stream positions to quad vertices: positions 0-2 become corners 0-2, and
                // position 4 becomes corner 3. For example, j = 10 is quad 1, position 4, so it
                // becomes vertex 7.
                if (j % 6 <= 2)
                    vh.SetUIVertex(v, j / 6 * 4 + j % 6);
                if (j % 6 == 4)
                    vh.SetUIVertex(v, j / 6 * 4 + j % 6 -1);
            }
        }
        
    }
}
