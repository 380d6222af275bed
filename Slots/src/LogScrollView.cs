/*
 * Mirrors Unity's log output into an on-screen scroll view and, optionally, a text file. Start
 * subscribes log to the threaded log event. log formats each message, writes it to the shared file
 * writer at once, and queues an addLogText task. Update drains that queue on the main thread,
 * where addLogText clones the hidden template Text, stacks it under the previous entry, colors it
 * by log type, drops the oldest entries once they outgrow the content height, and scrolls to the
 * newest. Update also reads touches, and a three-finger vertical swipe toggles the scroll view.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogScrollView : MonoBehaviour
{
    public ScrollRect m_logScrollView;
    public RectTransform m_viewportRectTran;
    /// <summary>
    /// Its height is the cap on the summed height of all entries; older entries are destroyed past
    /// it.
    /// </summary>
    public RectTransform m_contentRectTran;
    /// <summary>
    /// Each log entry is a clone of this Text; Awake hides the template so only clones show.
    /// </summary>
    public Text m_logTextTemp;
    public Button m_clearBtn;
    public Color m_logNormalCol = Color.green;
    public Color m_logWarningCol = Color.yellow;
    public Color m_logErrorCol = Color.red;
    public bool m_isWriteLogToFile = false;
    public bool m_isTrace = false;
    

    /// <summary>
    /// Static, so every instance shares one writer: Start creates it only if it is null, and
    /// OnDestroy closes it for all instances.
    /// </summary>
    private static StreamWriter sm_fileWriter = null;
    private RectTransform m_logTextTempRectTran;
    /// <summary>
    /// Entries in display order, oldest at index 0 and newest last; trimming and stacking rely on
    /// this order.
    /// </summary>
    private List<TextAndLineCount> m_logTextLineCountList =
        new List<TextAndLineCount>();
    private class TextAndLineCount
    {
        public Text m_text;
    }
    private class LogTypeAndStr
    {
        public LogType m_logType = LogType.Log;
        public string m_str = string.Empty;
    }

    private TaskSet m_taskSet = new TaskSet();

    /// <summary>
    /// May be called off the main thread by the threaded log event, so it touches no UI and only
    /// queues work. The entry reads "Warning : " and so on, then the stack trace if m_isTrace, then
    /// the message.
    /// </summary>
    private void log(string cond, string trace, LogType lt)
    {
        string str = lt.ToString() + " : ";
        if(m_isTrace)
            str += trace + "\n";

        str += cond + "\n";

        LogTypeAndStr lts = new LogTypeAndStr();
        lts.m_logType = lt;
        lts.m_str = str;

        TaskSet.TaskAndFunc taf = new TaskSet.TaskAndFunc(addLogText, lts);
        m_taskSet.appendTask(taf);

        // The file line is written and flushed here, before the queued UI task runs.
        if (m_isWriteLogToFile)
        {
            if (sm_fileWriter != null)
            {
                sm_fileWriter.WriteLine(str);
                sm_fileWriter.Flush();
            }
            else
            {
                Debug.LogWarning("sm_fileWriter != null");
            }
        }
    }
    /// <summary>
    /// Runs on the main thread from TaskSet.taskProcess in Update, so creating and parenting
    /// GameObjects is allowed here.
    /// </summary>
    private void addLogText(object param)
    {
        LogTypeAndStr lts = param as LogTypeAndStr;
        GameObject logTextGo = Instantiate<GameObject>(m_logTextTemp.gameObject);
        logTextGo.SetActive(true);
        RectTransform logTextRectTran = logTextGo.GetComponent<RectTransform>();
        Text logText = logTextGo.GetComponent<Text>();
        logText.text = lts.m_str;
        // Placed beside the template under the same parent, which starts at the template's
        // position, width and scale.
        logTextRectTran.SetParent(m_logTextTempRectTran.parent);
        logTextRectTran.localPosition = m_logTextTempRectTran.localPosition;
        logTextRectTran.sizeDelta = m_logTextTempRectTran.sizeDelta;
        logTextRectTran.localScale = m_logTextTempRectTran.localScale;

        Vector2 sizeDelta = logTextRectTran.sizeDelta;
        // Width stays the template's, and height fits the wrapped text, so multi-line messages
        // take more room.
        sizeDelta.y = logText.preferredHeight;
        logTextRectTran.sizeDelta = sizeDelta;

        // Stacks the entry below the previous one. For example, with the last entry at y = -40 and
        // height 20, the new one goes to y = -60.
        if (m_logTextLineCountList.Count > 0)
        {
            TextAndLineCount bottomTextAndLineCount = m_logTextLineCountList[m_logTextLineCountList.Count - 1];
            RectTransform rectTran = bottomTextAndLineCount.m_text.gameObject.GetComponent<RectTransform>();
            logTextRectTran.localPosition = rectTran.localPosition - new Vector3(0, rectTran.sizeDelta.y, 0);
        }

        TextAndLineCount tlc = new TextAndLineCount();
        tlc.m_text = logText;
        m_logTextLineCountList.Add(tlc);

        // Types with no case here, such as Assert, keep the template's color.
        switch (lts.m_logType)
        {
            case LogType.Log://Log类型的日志，下面输出的那一行
                logText.color = m_logNormalCol;
                break;
            case LogType.Warning://Warning类型的日志，下面输出的那一行
                logText.color = m_logWarningCol;
                break;
            case LogType.Error://Error类型的日志，下面输出的那一行
            case LogType.Exception://Exception类型的日志，下面输出的那一行
                logText.color = m_logErrorCol;
                break;
        }

        float totalHeight = 0;
        for (int i = 0; i < m_logTextLineCountList.Count; i++)
        {
            TextAndLineCount tlc2 = m_logTextLineCountList[i];
            RectTransform rectTran = tlc2.m_text.gameObject.GetComponent<RectTransform>();
            totalHeight += rectTran.sizeDelta.y;
        }

        // Drops the oldest entries until the rest fit. Example: content height 300 and total 320;
        // removing a 30-high oldest entry leaves 290, and every remaining entry moves up by 30 to
        // close the gap.
        while (totalHeight > m_contentRectTran.rect.height)
        {
            if (m_logTextLineCountList.Count == 0)
            {
                Debug.LogError("m_logTextLineCountList.Count == 0");
                return;
            }

            TextAndLineCount tlc2 = m_logTextLineCountList[0];
            float delHeight = tlc2.m_text.gameObject.GetComponent<RectTransform>().sizeDelta.y;
            totalHeight -= delHeight;

            Destroy(tlc2.m_text.gameObject);
            m_logTextLineCountList.RemoveAt(0);

            for (int i = 0; i < m_logTextLineCountList.Count; i++)
            {
                TextAndLineCount tlc3 = m_logTextLineCountList[i];
                tlc3.m_text.transform.localPosition += new Vector3(0, delHeight, 0);
            }
        }

        // Scrolls to the newest entry only when the text is taller than the viewport and mouse
        // button 0 is not held, so the view stays still while it is being held.
        if (totalHeight > m_viewportRectTran.rect.height
            && !Input.GetMouseButton(0))//没有点击不动视图
        {
            float viewHeight = m_viewportRectTran.rect.height;
            float contentHeight = m_contentRectTran.rect.height;
            float totalTextHeight = totalHeight;
            if (contentHeight > viewHeight)
            {
                // Example: viewport 200, content 500 and text 350 give (350-200)/(500-200) = 0.5,
                // so y = 0.5. Text of 500 gives 1, so y = 0, the bottom.
                float normalizedPositionY = (totalTextHeight - viewHeight) / (contentHeight - viewHeight);
                Vector2 pos = m_logScrollView.normalizedPosition;
                pos.y = 1 - normalizedPositionY;
                m_logScrollView.normalizedPosition = pos;
            }
        }
    }

    private void clearBtn()
    {
        foreach(var tlc in m_logTextLineCountList)
        {
            // Destroy only takes effect at the end of the frame, so the entry is detached first to
            // leave the hierarchy at once.
            tlc.m_text.gameObject.transform.SetParent(null);
            Destroy(tlc.m_text.gameObject);
        }
        m_logTextLineCountList.Clear();
        // y = 1 is the top of a ScrollRect.
        m_logScrollView.normalizedPosition = new Vector2(0, 1);
    }

    private class TouchInfo
    {
        public Touch m_touch;
        public Vector2 m_beganPos = Vector2.zero;
        public Vector2 m_dragVec = Vector2.zero;
        public TouchInfo(Touch t)
        {
            m_touch = t;
        }
    }
    /// <summary>
    /// Tracked touches keyed by fingerId; an entry lives from Began until Ended or Canceled.
    /// </summary>
    private Dictionary<int, TouchInfo> m_touchDict = new Dictionary<int, TouchInfo>();
    /// <summary>
    /// A locked queue that lets any thread hand work to Update on the main thread.
    /// </summary>
    private class TaskSet
    {
        public delegate void TaskFunc(object param);
        public class TaskAndFunc
        {
            public TaskFunc m_taskFunc;
            public object m_param;
            public TaskAndFunc(TaskFunc func, object param)
            {
                m_taskFunc = func;
                m_param = param;
            }

            public void execute()
            {
                m_taskFunc(m_param);
            }
        }
        private List<TaskAndFunc> m_taskList = new List<TaskAndFunc>();

        public void appendTask(TaskAndFunc taf)
        {
            lock (m_taskList)
            {
                m_taskList.Add(taf);
            }
        }
        /// <summary>
        /// The lock is held while tasks run, so other threads block in appendTask until the pass
        /// ends. Monitor locks are reentrant and the loop re-reads Count, so a task that logs on
        /// the main thread appends a new task that runs in this same pass, before Clear.
        /// </summary>
        public void taskProcess()
        {
            lock (m_taskList)
            {
                if (m_taskList.Count > 0)
                {
                    for (int i = 0; i < m_taskList.Count; i++)
                    {
                        m_taskList[i].execute();
                    }

                    m_taskList.Clear();
                }
            }
        }
    };

    private void showScrollViewSwitchCtrl()
    {
        touchProcess();
    }

    /// <summary>
    /// 三指上下拖动超过屏幕高度的三分之一，切换logScrollView的显示
    /// </summary>
    private void touchProcess()
    {
        if(Input.touchCount >= 0)
        {
            for(int i = 0; i < Input.touchCount; i ++)
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        {
                            TouchInfo ti = new TouchInfo(touch);
                            ti.m_beganPos = touch.position;
                            // A new Began for the same fingerId replaces the old entry and resets
                            // its drag.
                            m_touchDict[touch.fingerId] = ti;
                        }
                        break;
                    case TouchPhase.Moved:
                        {
                            if (m_touchDict.ContainsKey(touch.fingerId))
                            {
                                TouchInfo ti = m_touchDict[touch.fingerId];
                                ti.m_touch = touch;
                                // The drag is measured from where the finger began, not from the
                                // last frame; Stationary frames keep the last value.
                                ti.m_dragVec = touch.position - ti.m_beganPos;
                            }
                        }
                        break;
                    case TouchPhase.Stationary:
                        {

                        }
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        {
                            if (m_touchDict.ContainsKey(touch.fingerId))
                            {
                                m_touchDict.Remove(touch.fingerId);
                            }
                        }
                        break;
                }
            }

            int touchCount = 0;
            foreach (var item in m_touchDict)
            {
                // Uses integer division: with Screen.height 1080, a finger must drift more than
                // 360 pixels up or down.
                if (Mathf.Abs(item.Value.m_dragVec.y) > (Screen.height/3))
                {
                    touchCount++;
                }
            }

            if(touchCount >= 3)
            {
                m_logScrollView.gameObject.SetActive(!m_logScrollView.gameObject.activeInHierarchy);
                // Clearing forces fingers already down to lift and touch again before they count,
                // because Moved ignores unknown fingerIds, so one swipe toggles only once.
                m_touchDict.Clear();
                if (m_logScrollView.gameObject.activeInHierarchy)
                    Debug.Log("multiplate touch satisfy, open log view");
                else
                    Debug.Log("multiplate touch satisfy, close log view");
            }
        }
    }
	/// <summary>
	/// Runs before Start, so the template is hidden and its RectTransform cached before any log
	/// entry is cloned.
	/// </summary>
	void Awake ()
    {
        m_logTextTemp.gameObject.SetActive(false);

        m_logTextTempRectTran = m_logTextTemp.GetComponent<RectTransform>();
    }
	void Start ()
    {
        Application.logMessageReceivedThreaded += log;

        // FileMode.Create empties any existing file at this path, and FileShare.Read lets other
        // processes read it while it is open.
        string logFilePathAndNameStr = Application.persistentDataPath + "/" + Application.productName + "_log.txt";

        if(sm_fileWriter == null)
        {
            FileStream logFileStream = new FileStream(logFilePathAndNameStr, FileMode.Create, FileAccess.Write, FileShare.Read);
            sm_fileWriter = new StreamWriter(logFileStream, System.Text.Encoding.UTF8);
        }
        else
        {
            Debug.LogError("创建日志文件失败");
        }

        m_clearBtn.onClick.AddListener(clearBtn);

        m_logScrollView.normalizedPosition = new Vector2(0, 1);
    }
	
	/// <summary>
	/// Touch input is read first, then the queued log entries are built for this frame.
	/// </summary>
	void Update ()
    {
        showScrollViewSwitchCtrl();
        m_taskSet.taskProcess();
    }

    /// <summary>
    /// Unsubscribes before closing the writer; because the writer is static, this also closes it
    /// for any other live instance.
    /// </summary>
    void OnDestroy()
    {
        Application.logMessageReceivedThreaded -= log;

        if(sm_fileWriter != null)
        {
            sm_fileWriter.Close();
            sm_fileWriter.Dispose();
            sm_fileWriter = null;
        }
    }

    void OnApplicationQuit()
    {

    }
}
