/*
 * Hides every reward item, opens the one for the given win type with its coin roll lasting half of
 * cm_showWinRewardsTime, and asks UIManager to close the panel after the full time.
 */
using System.Collections;
using GameDeclare;
using UnityEngine;

/// <summary>
/// 大奖界面：big / mega / super win 与 five of kind，展示后自己经 UIManager 关闭
/// </summary>
public class ShowRewardsUI : MonoBehaviour
{
    // 下标对应 EWinRewardsType
    public RewardsItem[] m_rewardsItems;

    public void showWinRewards(EWinRewardsType type, float coins)
    {
        for (int i = 0; i < m_rewardsItems.Length; i++)
        {
            m_rewardsItems[i].gameObject.SetActive(false);
        }

        // The array needs an entry for every EWinRewardsType value, since the type cast to int is
        // used as the index, e.g. e_fiveOfKind reads item 3.
        m_rewardsItems[(int)type].openReward(coins, GameController.cm_showWinRewardsTime / 2);
        StartCoroutine(closeWait());
    }

    IEnumerator closeWait()
    {
        yield return new WaitForSeconds(GameController.cm_showWinRewardsTime);

        UIManager.Instance.closeWinRewardsUI();
    }
}
