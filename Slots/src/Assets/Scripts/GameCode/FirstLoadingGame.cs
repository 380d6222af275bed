/*
 * Runs the first loading screen. The slider climbs one point per frame up to 99 and holds there
 * until GameGlobal reports a login. It then fills to 100, plays the background animation and hides
 * the slider. After one more second it replaces this screen with the top menu and main UIs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstLoadingGame : MonoBehaviour
{
	#region 預製物件
	public Slider m_loadingSlider;
	public Animator m_mainLoadingBgAnima;
	public RectTransform m_bg;
	#endregion

	#region Exclusive variables

	#endregion


	public void startLoading(){
		StartCoroutine(loadingFunc());
	}

	public void notNeedLoading(){
		m_bg.anchoredPosition = new Vector2(-13.8f,-482.0f);
		m_loadingSlider.gameObject.SetActive(false);
	}

	IEnumerator loadingFunc(){
		float currentProgress = 0f;
		while(currentProgress < 99.0f){
			currentProgress ++;
			setSliderProgress(currentProgress);
			yield return new WaitForEndOfFrame();
		}
		while(GameGlobal.att_isLogin == false){
			yield return new WaitForEndOfFrame();
		}
		if(currentProgress>=99.0f&&GameGlobal.att_isLogin == true){
			currentProgress = 100.0f;
			setSliderProgress(currentProgress);
			m_mainLoadingBgAnima.enabled = true;
			m_loadingSlider.gameObject.SetActive(false);
			yield return new WaitForSeconds(1.0f);
			UIManager.Instance.closeFirstLoadingGameUI();
			UIManager.Instance.openTopMenuUI();
			UIManager.Instance.openMainUI();
		}
	}

	void setSliderProgress(float progress){
		// Progress runs from 0 to 100 while the slider takes 0 to 1, so 99 shows as 0.99.
		m_loadingSlider.value = progress * 0.01f;
	}
	void Start () {
	}
}
