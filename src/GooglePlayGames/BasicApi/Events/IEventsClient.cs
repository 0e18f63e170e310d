using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Interface for the Events API.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch the specified event.
        /// </summary>
        /// <param name="source">Source where to fetch the event from.</param>
        /// <param name="eventId">Identifier for the event to fetch.</param>
        /// <param name="callback">Callback upon completion.</param>
        void FetchEvent(DataSource source, string eventId,
            System.Action<ResponseStatus,
            IEvent> callback);

        /// <summary>
        /// Fetches all the events and calls back with the array.
        /// </summary>
        /// <param name="source">Source where to fetch the events from.</param>
        /// <param name="callback">Callback upon completion.</param>
        void FetchAllEvents(DataSource source, 
            System.Action<ResponseStatus, 
            List<IEvent>> callback);

        /// <summary>
        /// Increments the specified event by the given number of steps.
        /// Uses ReportProgress to report the event's incremental progress.
        /// </summary>
        /// <param name="eventId">Event identifier to increment.</param>
        /// <param name="stepsToIncrement">Number of steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
