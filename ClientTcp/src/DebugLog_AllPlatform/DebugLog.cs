/*
 * Routes log, warning and error messages on every platform straight to the matching
 * UnityEngine.Debug call, with no filtering or formatting.
 */
using UnityEngine;

namespace DebugLog_AllPlatform
{
    ///所有平台统一的日志输出，转到UnityEngine.Debug
    public static class DebugLog
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
