/*
 * Flies from a start position to one end position in a given time by handing FlyTest a path of
 * just one segment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飞到一个地方：FlyTest 只走一段路径
/// </summary>
public class FlyToOnePlace : FlyTest
{
	public void initFunc(Vector3 startPos, Vector3 endPos, float flySec)
	{
		FlyTestPathData data = new FlyTestPathData();
		data.m_targetPos = endPos;
		data.m_flyTime = flySec;
		initFlyPath(startPos, new List<FlyTestPathData>() { data });
	}
}
