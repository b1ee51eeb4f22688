// Stand-in for the Facebook SDK: initializes, is never logged in; share and invite dialogs come back cancelled on the next frame.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { bool Cancelled { get; } }
    public interface IShareResult : IResult { }
    public interface IAppInviteResult : IResult { }

    class CancelledResult : IShareResult, IAppInviteResult
    {
        public bool Cancelled => true;
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// Fixed at false in this stub, while in the Facebook SDK it is true once a user has logged
        /// in.
        /// </summary>
        public static bool IsLoggedIn => false;

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) Engine.RunNextFrame(() => onInitComplete());
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            // No dialog opens and the link is ignored, unlike the SDK, which shows a share dialog
            // and reports what the user chose.
            if (callback != null) Engine.RunNextFrame(() => callback(new CancelledResult()));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                if (callback != null) Engine.RunNextFrame(() => callback(new CancelledResult()));
            }
        }
    }
}
