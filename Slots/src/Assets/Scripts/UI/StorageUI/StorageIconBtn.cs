/*
 * Shows, hides or enables the storage icon; a click plays the click sound and sends an
 * element-info request marked as a storage request.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库图标：点击请求元素列表，收到后打开仓库
/// </summary>
public class StorageIconBtn : MonoBehaviour
{
    public Button m_iconBtn;

    public void showStorageBtn()
    {
        gameObject.SetActive(true);
    }

    public void hideStorageBtn()
    {
        gameObject.SetActive(false);
    }

    public void toggleStorageState(bool state)
    {
        m_iconBtn.interactable = state;
    }

    void openStorage()
    {
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
        // The request type is set before the request is sent, so it is in place before any reply.
        GameGlobal.att_updateElmInfoReqType = EUpdateElmInfoReqType.e_storageReq;
        ClientSample.Instance.updateElementInfoReq();
    }

    void Start()
    {
        m_iconBtn.onClick.AddListener(openStorage);
    }
}
