/*
 * Delegate for reporting achievement progress by id with a completion callback.
 */
#region

using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.SocialPlatforms;

#endregion

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
