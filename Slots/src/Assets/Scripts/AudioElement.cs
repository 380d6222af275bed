/*
 * Plays a single clip on an AudioSource it adds to its own GameObject, then destroys that
 * GameObject after the expected playing time. init must run before play, or play only logs an
 * error. play waits clip length × loopCount when looping, or one clip length otherwise, before the
 * destroy.
 */
using UnityEngine;
using System.Collections;

//负责播放一个音效，自毁

public class AudioElement : MonoBehaviour
{
    private AudioSource m_audioSource;

    public void init(AudioClip audioClip)
    {
        m_audioSource = gameObject.AddComponent<AudioSource>();
        m_audioSource.playOnAwake = false;
        m_audioSource.clip = audioClip;
    }

    public void play(bool isLoop, int loopCount)
    {
        if (m_audioSource == null)
        {
            Debug.LogError("m_audioSource == null");
            return;
        }

        if (m_audioSource.clip == null)
        {
            Debug.LogError("m_audioSource.clip == null");
            return;
        }

        m_audioSource.loop = isLoop;
        m_audioSource.Play();

        float clipLen = 0.0f;
        if (isLoop)
        {
            // Looping stays on until the destroy. For example, a 2 s clip with loopCount 3 is
            // destroyed after 6 s.
            clipLen = m_audioSource.clip.length * loopCount;
        }
        else
        {
            clipLen = m_audioSource.clip.length;
        }
        StartCoroutine(destroySelf(clipLen));
    }

    IEnumerator destroySelf(float clipLen)
    {
        yield return new WaitForSeconds(clipLen);

        Destroy(this.gameObject);
    }

	// Use this for initialization
	void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Also runs when the object is destroyed early, for example by AudioMng cutting sounds. The
    /// source is stopped so nothing plays past this point.
    /// </summary>
    void OnDestroy()
    {
        if (m_audioSource != null)
        {
            m_audioSource.Stop();
            m_audioSource = null;
        }
    }
}
