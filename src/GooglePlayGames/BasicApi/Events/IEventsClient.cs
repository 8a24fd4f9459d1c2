using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        /// <summary>Fetches all the events defined for this application.</summary>
        /// <returns>A list of events.</returns>
        /// <param name="source">The data source to use, which determines whether
        /// we may fetch from the server or we should use local cache.</param>
        /// <param name="callback">The callback to invoke when done. This method will return the
        /// response status as well as a list of events.</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus,List<IEvent>> callback);

        /// <summary>Retrieves the event that has the given event ID.</summary>
        /// <returns>If found, returns a non-null value.</returns>
        /// <param name="source">Data source to use.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Will be invoked with the response status and
        /// the given event, if found. Otherwise null.</param>
        void FetchEvent(DataSource source,
                        string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event. The increment is stored in a non-volatile
        /// local storage and is dispatched asynchronously as soon as possible and
        /// guaranteed to eventually make it to the server.
        /// </summary>
        /// <param name="eventId">The ID of the event to increment.</param>
        /// <param name="stepsToIncrement">The number of steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
