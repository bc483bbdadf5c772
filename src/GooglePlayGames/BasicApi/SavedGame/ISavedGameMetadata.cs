/*
 * Defines the saved-game conflict callback and the read-only metadata each saved game exposes.
 */
#region

using System;
using UnityEngine;

#endregion

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The resolver is passed together with both competing versions, each as metadata plus its raw
    /// byte data, so a handler can compare them before calling ChooseMetadata.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, 
                                      ISavedGameMetadata original,
                                      byte[] originalData,
                                      ISavedGameMetadata unmerged,
                                      byte[] unmergedData);

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }
}
