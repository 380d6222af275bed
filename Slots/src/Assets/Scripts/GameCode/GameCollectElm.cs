/*
 * Spawns m_info.m_count copies of one element's icon, one every half second and only while
 * RollerGroupII is not rolling, and gives each to FlyTest for a flight in UI coordinates. Each
 * finished flight calls finishFly, which destroys this holder once the finished flights equal the
 * icons created so far.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;

public class GameCollectElm : MonoBehaviour
{
	#region 預製物件
	public Image m_imgPrefab;

	public Animator m_animator;

	#endregion

	#region Exclusive variables
	ElementAndCountSt m_info;
	List<FlyTestPathData> m_flyPathList;
	int m_currentItemCount = 0;
	int m_finishFlyCount = 0;
	#endregion
	#region Methods
	public void initElm(ElementAndCountSt info){
		m_info = info;
		m_flyPathList = initElmFlyPathList();
		m_currentItemCount = 0;
		m_finishFlyCount = 0;
		StartCoroutine(creatElmWait());
	}

	IEnumerator creatElmWait(){
		// No icon is spawned if m_info is null or if the rollers are already rolling when the
		// coroutine starts.
		if(m_info!=null && RollerGroupII.Instance.getIsRolling() == false){
			for(int i = 0;i < m_info.m_count;i++){
				while(m_currentItemCount < m_info.m_count){
					if(RollerGroupII.Instance.getIsRolling() == false){
						creatElmObj(m_info.m_elementType, i);
						m_currentItemCount++;
						yield	return new WaitForSeconds(0.5f);
					}else{
						// While the rollers are rolling it waits one frame and checks again
						// without counting an icon.
						yield return null;
					}
				}
			}
		}
		yield return null;
	}

	void creatElmObj(ELaoHuJiElementType style,int index = -1){
	
		Image img = Instantiate(m_imgPrefab);
		img.sprite = UIManager.Instance.getKinchenElmSprite(style);
		img.SetNativeSize();
		img.transform.SetParent(this.transform);
		img.gameObject.SetActive(true);
		FlyTest flyTest = img.gameObject.AddComponent<FlyTest>();
		// All icons share one path list, which FlyTest reads but does not change.
		flyTest.initFlyPath(img.rectTransform.anchoredPosition, m_flyPathList, true);
		flyTest.m_onFlyFinish = finishFly;

		if(index == 0){
			img.GetComponent<Animator>().enabled = true;
		}
	}

	List<FlyTestPathData> initElmFlyPathList(){
		List<FlyTestPathData> result = new List<FlyTestPathData>();
		FlyTestPathData flyDataOne = new FlyTestPathData();
		flyDataOne.m_flyTime = 1.5f;
		flyDataOne.m_targetPos = new Vector3(515f, -173, 0.0f);
		FlyTestPathData flyDataTwo = new FlyTestPathData();
		flyDataTwo.m_flyTime = 0.5f;
		flyDataTwo.m_targetPos = new Vector3(337f, 73, 0.0f);
		FlyTestPathData flyDataThree = new FlyTestPathData();
		flyDataThree.m_flyTime = 0.2f;
		flyDataThree.m_targetPos = new Vector3(463f, -34, 0.0f);
		FlyTestPathData flyDataFour = new FlyTestPathData();
		flyDataFour.m_flyTime = 0.2f;
		flyDataFour.m_targetPos = new Vector3(515f, -173f, 0.0f);
		
		
		// Only the first leg goes into the result, so each icon makes a single 1.5-second flight
		// to (515, -173).
		result.Add(flyDataOne);
		return result;
	}

	void finishFly(){
		m_finishFlyCount ++;
		if(m_finishFlyCount == m_currentItemCount){
			Destroy(this.gameObject);
		}
	}

	#endregion
}
