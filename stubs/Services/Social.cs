// Stand-in for Unity's Game Center front (UnityEngine.Social, UnityEngine.SocialPlatforms): the player is never signed in and no score is posted.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class SignedOutUser : ILocalUser
        {
            public string userName => "";
            public string id => "";
            /// <summary>
            /// Always false, and this stub has no Authenticate, so the player can never sign in
            /// here; in Unity, localUser.Authenticate can sign the player in.
            /// </summary>
            public bool authenticated => false;
            public bool underage => false;
        }

        sealed class SignedOutPlatform : ISocialPlatform
        {
            public ILocalUser localUser { get; } = new SignedOutUser();
        }

        static readonly ISocialPlatform platform = new SignedOutPlatform();

        public static ISocialPlatform Active => platform;

        public static ILocalUser localUser => platform.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public static void ShowLeaderboardUI() { }

        public static void ShowAchievementsUI() { }
    }
}
