/*
 * Shows one Image per language: the list is indexed by the ELanguage value, and changeLanguage
 * hides every entry and then activates the one at that index. Start applies the language that
 * GameGlobal.GetSysLan returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

///<summary>
///MultiLanImage.cs 逻辑层多语言图片组件。用户通过设置一个
///ELanguage的变量即可快速设定板子语言。
///</summary>
public class MultiLanImage : MonoBehaviour
{
    public List<Image> m_imageCmpList = new List<Image>();
    [SerializeField]
    private GameDeclare.ELanguage m_lan = GameDeclare.ELanguage.e_ch;


    /// <summary>
    /// Expects one sprite per image in the same order. On a count mismatch it logs an error and
    /// assigns nothing.
    /// </summary>
    public virtual void setSprite(List<Sprite> mulLanSpContentList)
    {
        if (mulLanSpContentList.Count != m_imageCmpList.Count)
        {
            Debug.LogError("mulLanSpContentList.Count != m_imageCmpList.Count");
            return;
        }
        for (int i = 0; i < m_imageCmpList.Count; ++i)
        {
            m_imageCmpList[i].sprite = mulLanSpContentList[i];
        }
    }

    public virtual void changeLanguage(GameDeclare.ELanguage lan)
    {
        // Rejects a language with no matching image. With 2 images, an enum value of 2 is refused,
        // and both m_lan and the visible image stay as they were.
        if (m_imageCmpList.Count <= ((int)lan))
        {
            Debug.LogError("m_imageCmpList.Count <= (int)lan");
            return;
        }

        m_lan = lan;

        foreach (var image in m_imageCmpList)
        {
            image.gameObject.SetActive(false);
        }

        m_imageCmpList[(int)lan].gameObject.SetActive(true);
    }


    // Use this for initialization
    protected virtual void Start ()
    {
        m_lan = GameGlobal.GetSysLan();
        changeLanguage(m_lan);
	}
}
