/*
 * Loads XML records into dictionaries keyed by Id, either from a file path or from a TextAsset,
 * and calls each record's OnLoad before storing it.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
///MyXml_IO.cs 这个类专门负责数据的加载(从文件流或者资源目录里加载数据)。
///对加载数据的T类的要求是必须含有公共字段Id, 且Id必须是能够进行性能高效比较的类型。
///</summary>

namespace MiscAndTools
{
    public static class MyXml_IO
    {
        public static Dictionary<int, T> Load<T>(string pathAndName) where T : IAttributes, new()
        {
            Dictionary<int, T> dict = new Dictionary<int, T>();

            // File.ReadAllText throws if the file is missing, unlike LoadFromResources, which
            // returns null.
            List<T> tList = Helper.Deserialize<List<T>>(typeof(List<T>), System.IO.File.ReadAllText(pathAndName));

            foreach (T t in tList)
            {
                t.OnLoad();
                // Dictionary.Add throws on a duplicate Id, which aborts the whole load.
                dict.Add(t.Id, t);
            }

            return dict;
        }


        public static Dictionary<int, T> LoadFromResources<T>(string xmlFileName) where T : IAttributes, new()
        {
            // The name is relative to an Xml folder under Resources and is given without its file
            // extension.
            TextAsset textAsset = (TextAsset)Resources.Load("Xml/" +  
                xmlFileName,
                typeof(TextAsset));

            if (textAsset == null)
            {
                Debug.LogError("textAsset == null");
                // Callers must handle a null result when the asset is not found.
                return null;
            }

            Dictionary<int, T> dict = new Dictionary<int, T>();

            List<T> tList = Helper.Deserialize<List<T>>(typeof(List<T>), textAsset.text);

            foreach (T t in tList)
            {
                t.OnLoad();
                dict.Add(t.Id, t);
            }

            return dict;
        }
    }
}
