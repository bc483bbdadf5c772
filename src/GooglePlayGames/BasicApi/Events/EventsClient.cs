/*
 * Declares event visibility states and the events client contract, which fetches all events or one
 * by id from a chosen data source and reports each result with a ResponseStatus through a
 * callback.
 */
#region

using System;
using System.Collections.Generic;
using GooglePlayGames.Native;

#endregion

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Takes an unsigned step count, so a negative increment cannot be passed.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
