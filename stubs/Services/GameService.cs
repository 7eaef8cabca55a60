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

        public static List<Progress> reportedProgress = new List<Progress>();

        public static void Configure()
        {
        }

        /// <summary>Answers at once through the callback: not signed in.</summary>
        public static void SignIn(Action<bool> _callback)
        {
            _callback(false);
        }

        public static void IncrementAchievement(string _achievementId, float _steps)
        {
            reportedProgress.Add(new Progress { achievementId = _achievementId, steps = _steps });
        }
    }
}
