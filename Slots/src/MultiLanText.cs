/*
 * Shows one Text per language: changeLanguage uses the ELanguage value as an index, hides every
 * Text and then activates the one at that index. Start applies the language returned by
 * GameGlobal.GetSysLan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
///MultiLanText.cs 逻辑层多语言文本组件。用户通过设置一个
///ELanguage的变量即可快速设定板子语言。
///</summary>
public class MultiLanText : MonoBehaviour
{
    public List<Text> m_textCmpList = new List<Text>();

    [SerializeField]
    private GameDeclare.ELanguage m_lan = GameDeclare.ELanguage.e_ch;


    /// <summary>
    /// Expects exactly one string per Text, in list order. On a mismatch it logs and leaves every
    /// Text unchanged.
    /// </summary>
    public virtual void setText(List<string> mulLanTextContentList)
    {
        if (mulLanTextContentList.Count != m_textCmpList.Count)
        {
            Debug.LogError("mulLanTextContentList.Count != m_textCmpList.Count");
            return;
        }

        for (int i = 0; i < m_textCmpList.Count; ++i)
        {
            m_textCmpList[i].text = mulLanTextContentList[i];
        }
    }

    public virtual void changeLanguage(GameDeclare.ELanguage lan)
    {
        // An out-of-range language is refused before m_lan or any visibility changes.
        if (m_textCmpList.Count <= (int)lan)
        {
            Debug.LogError("m_textCmpList.Count <= (int)lan");
            return;
        }

        m_lan = lan;

        foreach(var text in m_textCmpList)
        {
            text.gameObject.SetActive(false);
        }

        m_textCmpList[(int)lan].gameObject.SetActive(true);
    }


	// Use this for initialization
	protected void Start ()
    {
        m_lan = GameGlobal.GetSysLan();
        changeLanguage(m_lan);
	}
}
