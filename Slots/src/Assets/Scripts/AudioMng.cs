/*
 * Plays sound for the game. Background music uses the one shared m_mainAudioSource. A
 * self-restarting coroutine replays the clip after each play-through plus an interval. Each
 * one-shot effect spawns its own AudioElement child, which destroys itself. The latest roll effect
 * is remembered so tempStopSound can cut it. PlayerData settings gate both kinds, as do the toggle
 * methods: one disables the main source, the other turns effects off and destroys the effects
 * still playing. Awake publishes the first instance as Instance; a later one only logs an error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//负责播放音效
//背景音乐：单例，常驻
//按钮声： 每次创建实体播放，播完后，实体消亡

public class AudioMng : MonoBehaviour
{
    public static AudioMng Instance = null;

    public AudioSource m_mainAudioSource; //背景音效只有一个音源， 需要的话赋 pitch	
    public AudioClip[] m_audioClips;

    private Coroutine m_coroutineForPlayBgm = null;

    private AudioElement m_rollSound;

    private bool m_isUseEffectAudio = true;

    public void playClipLoopBgm(GameDeclare.EAudioClip clipType, float intervalTime = 0.0f) // 播放循环的背景音
    {
        if (PlayerData.GetMusicSetting() == GameDeclare.ESoundState.e_close) return;
        if (!m_mainAudioSource.enabled) return;

        // The enum value is the array index, so the order of m_audioClips must match EAudioClip.
        m_mainAudioSource.clip = m_audioClips[(int)clipType];
        m_mainAudioSource.loop = true;
        m_mainAudioSource.Play();

        // Cancels any earlier replay cycle so only one chain of restarts drives the main source.
        if (m_coroutineForPlayBgm != null)
        {
            StopCoroutine(m_coroutineForPlayBgm);
            m_coroutineForPlayBgm = null;
        }

        //暂停时间+开始间隔时间
        m_coroutineForPlayBgm = StartCoroutine(pauseAndIntervalPlayBgm(m_mainAudioSource.clip.length, intervalTime));
    }

    public void playClipOnceEffect(GameDeclare.EAudioClip clipType)
    {
        if (PlayerData.GetSoundSetting() == GameDeclare.ESoundState.e_close) return;
        if (!m_isUseEffectAudio) return;

        AudioElement newEffectAudio = new GameObject("AudioElement_" + clipType.ToString()).AddComponent<AudioElement>();
        newEffectAudio.init(m_audioClips[(int)clipType]);
        newEffectAudio.play(false, 1);
        newEffectAudio.gameObject.transform.parent = this.transform;

        // Only the newest roll effect is kept; a previous one still plays to its end but can no
        // longer be cut.
        if (clipType == GameDeclare.EAudioClip.e_slotsStartRoll)
        {
            m_rollSound = newEffectAudio;
        }
    }

    public void tempStopSound()
    {
        if (m_rollSound == null) return;
        Destroy(m_rollSound.gameObject);
    }

    public void toggleMainAudio(GameDeclare.ESoundState state)
    {
        if (state == GameDeclare.ESoundState.e_open)
        {
            m_mainAudioSource.enabled = true;
            m_mainAudioSource.Play();
        }
        else
        {
            m_mainAudioSource.Stop();
            m_mainAudioSource.enabled = false;
        }
    }

    public void toggleEffectAudio(GameDeclare.ESoundState state)
    {
        if (state == GameDeclare.ESoundState.e_open)
            m_isUseEffectAudio = true;
        else
        {
            m_isUseEffectAudio = false;
            // Finds every AudioElement in the scene, including the remembered roll sound, and
            // destroys each one.
            AudioElement[] currentAudios = GameObject.FindObjectsOfType<AudioElement>();
            for (int i = 0; i < currentAudios.Length; i++)
            {
                Destroy(currentAudios[i].gameObject);
            }
        }
    }

    /// <summary>
    /// One cycle: wait one clip length, stop, stay silent for the interval, play again, then start
    /// the next cycle. For example, a 30 s clip with interval 5 plays 30 s, pauses 5 s and
    /// restarts. Each cycle's handle is stored so playClipLoopBgm can stop the chain.
    /// </summary>
    IEnumerator pauseAndIntervalPlayBgm(float clipLen, float interval)
    {
        yield return new WaitForSeconds(clipLen);
        m_mainAudioSource.Stop();


        yield return new WaitForSeconds(interval);
        m_mainAudioSource.Play();

        m_coroutineForPlayBgm = StartCoroutine(pauseAndIntervalPlayBgm(m_mainAudioSource.clip.length, interval));
    }

    void Awake()
    {
        // A duplicate keeps running but is never reachable through Instance.
        if (Instance != null)
        {
            Debug.LogError("Instance != null");
            return;
        }
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
	}
}
