/*
 * The constructor derives one text line's vertex range with six stream vertices per character. For
 * example, start 12 and length 3 give 18 vertices, ending at index 29.
 */
using UnityEngine;
///<summary>
///这个类存储一段line即一行text的起始vertex编号，终止vertex编号和该行的vertex个数
///</summary>
public class Line
{
    private int _startVertexIndex;
    private int _endVertexIndex;
    private int _vertexCount;


    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }
    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }
    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }
    public int VertexCount
    {
        get { return _vertexCount; }
    }
}
