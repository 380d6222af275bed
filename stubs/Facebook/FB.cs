// Stand-in for the Facebook sign-in SDK: no Facebook can be reached here. Init succeeds at once and
// a login gives this machine's user an id, a token and a name, the same id every time.
using System;

namespace FacebookStandIn
{
    public class FBLoginResult
    {
        public string m_userID;
        public string m_token;
        public string m_name;
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogIn(Action<FBLoginResult> callback)
        {
            // Login here never fails or is cancelled, unlike a real Facebook login.
            callback(new FBLoginResult
            {
                m_userID = "fb_" + Environment.MachineName + "_" + Environment.UserName,
                m_token = Guid.NewGuid().ToString("N"),
                m_name = Environment.UserName,
            });
        }
    }
}
