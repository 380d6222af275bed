/*
 * Wraps an HttpClient GET in a blocking call that returns the body, or logs and returns null on
 * any failure.
 */
using System;
using System.Net.Http;

public static class HttpHelp
{
    /// <summary>GET请求，返回响应内容；失败返回null</summary>
    public static string CreatGetHttpResponse(string url, int timeoutMs)
    {
        try
        {
            using (HttpClient client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(timeoutMs) })
            {
                // Result blocks the calling thread until the reply arrives or the timeout passes.
                return client.GetStringAsync(url).Result;
            }
        }
        catch (Exception e)
        {
            DebugLog_AllPlatform.DebugLog.LogWarning("http get failed: " + e.Message);
            return null;
        }
    }
}
