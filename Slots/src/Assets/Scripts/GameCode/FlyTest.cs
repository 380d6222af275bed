/*
 * Moves its GameObject through a list of waypoints, either as a world position or as a UI anchored
 * position, then runs the optional m_onFlyFinish callback and destroys the object. Update does
 * nothing until initFlyPath succeeds, and each leg eases out from its own start point using
 * unscaled time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FlyTestPathData{
	public Vector3 m_targetPos = new Vector3();
	public bool m_isFinish = false;
	public float m_flyTime = 0;
}

public class FlyTest : MonoBehaviour
{
	public Action m_onFlyFinish;
	List<FlyTestPathData> m_pathList = new List<FlyTestPathData>();
	Vector3 m_currentStartPos = Vector3.zero;
	bool m_isUGUIPos = false;
	bool m_startFly = false;
	float m_accumTime = 0;
	int m_currentPathIndex = 0;

	RectTransform m_rect;

	public void initFlyPath(Vector3 startPos,List<FlyTestPathData> pathList, bool isUGUIPos = false){

		// An empty list returns before m_startFly is set, so the object never moves.
		if(pathList.Count == 0){
			Debug.Log("设置的路径错误");
			return;
		}

		m_currentStartPos = startPos;
		m_pathList = pathList;
		m_isUGUIPos = isUGUIPos;
		m_currentPathIndex = 0;
		if(m_isUGUIPos){
			m_rect = gameObject.GetComponent<RectTransform>();
			if(m_rect == null){
				Debug.Log("不是UGUI坐标");
				return;
			}
		}
		m_startFly = true;
	}

	void moveFunc(){

		if(!m_startFly){
			return;
		}
		m_accumTime += Time.unscaledDeltaTime;
		Vector3 targetPos;
		// Example: m_flyTime 1.5 with 0.75 s elapsed gives t 0.5, and t*t then places the object a
		// quarter of the way along the leg.
		float t = m_accumTime/m_pathList[m_currentPathIndex].m_flyTime;

		if(m_accumTime >= m_pathList[m_currentPathIndex].m_flyTime){
			t = 1;
		}

		targetPos = Vector3.Lerp(m_currentStartPos, 
		m_pathList[m_currentPathIndex].m_targetPos, t*t);

		if(m_isUGUIPos){
			m_rect.anchoredPosition = targetPos;
		}else{
			transform.position = targetPos;
		}

		if(t == 1){
			if(m_currentPathIndex == m_pathList.Count - 1){
				flyFinish();
				return;
			}
			m_currentPathIndex ++;
			m_accumTime = 0;
			// The next leg starts from the position just reached, which is this leg's target.
			m_currentStartPos = m_isUGUIPos?(Vector3)m_rect.anchoredPosition:transform.position;
		}
	}

	void flyFinish(){
		if(m_onFlyFinish!=null){
			m_onFlyFinish();
		}
		Destroy(this.gameObject);
	}

	void Update () {
		moveFunc();
	}
}
