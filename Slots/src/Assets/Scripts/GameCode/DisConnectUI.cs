/*
 * Puts a reconnect or logout message in the tip Text, picked by the disconnect kind, and then
 * starts a coroutine that waits one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisConnectUI : MonoBehaviour
{
	#region 預製物件
	public Text m_tipText;

	#endregion
	#region Exclusive variables

	List<string> m_connectShowList;

	readonly string m_netErrorTipStr= "Auto reconnecting...";
	readonly string m_logoutTipStr= "Wait to logout...";

	#endregion

	public DisConnectUI()
	{
		m_connectShowList = new List<string>();
		m_connectShowList.Add(".");
		m_connectShowList.Add("..");
		m_connectShowList.Add("...");
	}

	public void initTip(GameDeclare.EDisConnectType type){
		// Any kind other than the two listed leaves the current tip text unchanged, and the wait
		// still starts.
		switch (type)
		{
			case GameDeclare.EDisConnectType.e_waitLogout:
				m_tipText.text = m_logoutTipStr;
				break;
			case GameDeclare.EDisConnectType.e_netError:
				m_tipText.text = m_netErrorTipStr;
				break;
		}
		StartCoroutine(connectWait());
	}

	IEnumerator connectWait(){
		yield return new WaitForSeconds(1.0f);
	}
}
