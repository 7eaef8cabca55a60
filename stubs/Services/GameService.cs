// Stand-in for the games service: player sign-in (never signed in) and achievement progress, recorded.
using System;
using System.Collections.Generic;

namespace GameServices
{
    public static class GameService
    {
        public class Progress
        {
            public string achievementId;
            public float steps;
        }

        public static bool configured { get; private set; }

        public static bool isSignedIn { get { return false; } }

        public static List<Progress> reportedProgress = new List<Progress>();

        public static void Configure()
        {
            configured = true;
        }

        /// <summary>Answers at once through the callback: not signed in.</summary>
        public static void SignIn(Action<bool> _callback)
        {
            _callback(isSignedIn);
        }

        public static void IncrementAchievement(string _achievementId, float _steps)
        {
            reportedProgress.Add(new Progress { achievementId = _achievementId, steps = _steps });
        }
    }
}
