/*
 * Holds line patterns loaded from LineSample_30.xml in StreamingAssets. Start calls loadCfg, which
 * clears the cache and starts a WWW coroutine. That coroutine deserializes a List of LineSample
 * and flattens each entry into 15 ints stored by position. Loading is asynchronous, so
 * getLineSample answers null for any index until the coroutine has added entries. It also answers
 * null, with an error log, for an out-of-range index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiscAndTools;

public class ReadLineCfg : MonoBehaviour
{
    public static ReadLineCfg Instance = null;

    List<List<int>> m_lineSampleList = new List<List<int>>();

    void Awake()
    {
        if (Instance != null)
        {
            DebugLog_AllPlatform.DebugLog.LogError("Instance != null");
            return;
        }
        Instance = this;
    }

    // Use this for initialization
    void Start() 
    {
        DebugLog_AllPlatform.DebugLog.Log("ReadCfg Start!");
        loadCfg();
    }

    public void loadCfg()
    {
        DebugLog_AllPlatform.DebugLog.Log("开始载入配置");
        // Clearing first keeps a reload from appending a second copy of every pattern.
        m_lineSampleList.Clear();

        getXmlResult();
    }

    public List<int> getLineSample(int index)
    {
        if (index < 0 || index >= m_lineSampleList.Count)
        {
            DebugLog_AllPlatform.DebugLog.LogError("查询的line index 不符合配置长度");
            return null;
        }

        // Returns the cached list itself, so a caller's changes alter the stored pattern.
        return m_lineSampleList[index];
    }

    void getXmlResult()
    {
        StartCoroutine(readXml());
    }

    IEnumerator readXml()
    {
        // Path.Combine joins the StreamingAssets path and the file name, and WWW reads the file
        // from there.
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, "LineSample_30.xml");

        WWW www = new WWW(path);
        yield return www;

        if (www.isDone)
        {
            // Entries are appended in file order, so a pattern's index is its position in the XML.
            List<LineSample> lineSampleList = MiscAndTools.Helper.Deserialize<List<LineSample>>(typeof(List<LineSample>), www.text);

            for (int i = 0; i < lineSampleList.Count; i++)
            {
                List<int> listNumber = lineSampleList[i].ChangeToList();
                m_lineSampleList.Add(listNumber);
            }

            DebugLog_AllPlatform.DebugLog.Log("load line cfg success! count: " + m_lineSampleList.Count);
        }
        else
        {
            DebugLog_AllPlatform.DebugLog.LogWarning("WWW加载失败：" + www.error);
        }
    }

    void loadCfgPath()
    {

    }

}

 

/// <summary>
/// One deserialized pattern. OnLoad does nothing, and LineList is filled only by ChangeToList.
/// </summary>
public class LineSample:IAttributes
{
    public int Id { get; set; }
    public List<int> LineList { get; set; }

    public int m_0_0 { get; set; }
    public int m_1_0 { get; set; }
    public int m_2_0 { get; set; }
    public int m_3_0 { get; set; }
    public int m_4_0 { get; set; }

    public int m_0_1 { get; set; }
    public int m_1_1 { get; set; }
    public int m_2_1 { get; set; }
    public int m_3_1 { get; set; }
    public int m_4_1 { get; set; }

    public int m_0_2 { get; set; }
    public int m_1_2 { get; set; }
    public int m_2_2 { get; set; }
    public int m_3_2 { get; set; }
    public int m_4_2 { get; set; }

    public void OnLoad()
    {

    }

    public List<int> ChangeToList()
    {
        // A new list is built on every call and also kept in LineList. The fields go in the order
        // m_0_0…m_4_0, m_0_1…m_4_1, m_0_2…m_4_2, so a field's index is its first number plus 5
        // times its second. For example, m_3_1 lands at index 8.
        LineList = new List<int>();
        LineList.Add(m_0_0);
        LineList.Add(m_1_0);
        LineList.Add(m_2_0);
        LineList.Add(m_3_0);
        LineList.Add(m_4_0);

        LineList.Add(m_0_1);
        LineList.Add(m_1_1);
        LineList.Add(m_2_1);
        LineList.Add(m_3_1);
        LineList.Add(m_4_1);

        LineList.Add(m_0_2);
        LineList.Add(m_1_2);
        LineList.Add(m_2_2);
        LineList.Add(m_3_2);
        LineList.Add(m_4_2);

        return LineList;
    }
}
