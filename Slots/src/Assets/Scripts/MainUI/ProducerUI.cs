/*
 * Closes the producer panel through UIManager when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 制作人员界面
/// </summary>
public class ProducerUI : MonoBehaviour
{
    public Button m_closeBtn;

    void Start()
    {
        m_closeBtn.onClick.AddListener(UIManager.Instance.closeProducerUI);
    }
}
