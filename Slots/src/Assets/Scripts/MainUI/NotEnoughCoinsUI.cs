/*
 * Swaps the not-enough-coins dialog for the shop through UIManager and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughCoinsUI : MonoBehaviour {

    public void openShopUI()
    {
        UIManager.Instance.closeNotEnoughCoinsUI();
        UIManager.Instance.openShopUI();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }
}
