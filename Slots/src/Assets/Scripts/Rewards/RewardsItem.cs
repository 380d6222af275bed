/*
 * Shows a reward panel whose coin count rolls up from zero, and on close hides it and calls the
 * optional close callback.
 */
using UnityEngine;

/// <summary>
/// 获奖动画：打开时滚动金币数，关闭后回调 m_onFinishCloseAnima
/// </summary>
public class RewardsItem : MonoBehaviour
{
    public System.Action m_onFinishCloseAnima;

    public RollNumber m_coinsRollNum;

    public void openReward(float coins, float rollSec)
    {
        gameObject.SetActive(true);
        m_coinsRollNum.setValue(0);
        m_coinsRollNum.rollTo(coins, rollSec);
    }

    public void closeReward()
    {
        // The object is hidden before the callback runs, so the callback sees it already inactive.
        gameObject.SetActive(false);
        if (m_onFinishCloseAnima != null)
        {
            m_onFinishCloseAnima();
        }
    }
}
