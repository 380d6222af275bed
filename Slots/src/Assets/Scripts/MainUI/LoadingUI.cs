/*
 * Plays the loading cloud transition in two stages on track 0. openLoadingUI plays "animation1".
 * When it completes, the handler clears the track, unsubscribes, and waits cm_openWaitTime seconds
 * before playing "animation". When that completes, this object is hidden. Each Complete handler
 * removes itself, so it runs once per stage and does not fire for the other animation.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour {

    public SkeletonGraphic m_loadingSpine;

    /// <summary>
    /// Seconds between the end of the first stage and the start of the second.
    /// </summary>
    private const float cm_openWaitTime = 1;

    public void openLoadingUI()
    {
        m_loadingSpine.AnimationState.SetAnimation(0, "animation1", false);
        m_loadingSpine.AnimationState.Complete += closeCloudSpineClean;
    }

    void closeCloudSpineClean(Spine.TrackEntry trackEntry)
    {
        m_loadingSpine.AnimationState.ClearTrack(0);
        m_loadingSpine.AnimationState.Complete -= closeCloudSpineClean;
        StartCoroutine(openCloud());
    }

    IEnumerator openCloud()
    {
        yield return new WaitForSeconds(cm_openWaitTime);
        m_loadingSpine.AnimationState.SetAnimation(0, "animation", false);
        m_loadingSpine.AnimationState.Complete += openCloudSpineClean;
    }

    void openCloudSpineClean(Spine.TrackEntry trackEntry)
    {
        m_loadingSpine.AnimationState.ClearTrack(0);
        m_loadingSpine.AnimationState.Complete -= openCloudSpineClean;
        gameObject.SetActive(false);
    }
}
