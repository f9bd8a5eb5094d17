using System.Collections.Generic;

namespace Nemesis
{
    /// <summary>
    /// Represents encapsulation of event and list of response tasks.
    /// </summary>
    public class EventResponsesParameters
    {
        /// <summary>
        /// Minus one marks an instance whose order has not been set through SetOrder; nothing here
        /// assigns it otherwise.
        /// </summary>
        private int _eventID = -1;
        private BaseEventParameters _event;
        private List<BaseTaskParameters> _response;
        /// <summary>
        /// Auto run stays false unless a caller sets IsAutoRun.
        /// </summary>
        private bool _isAutoRun = false;

        /// <summary>
        /// Represents a event parameters.
        /// </summary>
        public BaseEventParameters Event
        {
            get { return _event; }
            set { _event = value; }
        }

        /// <summary>
        /// Represents a list of response tasks.
        /// </summary>
        public List<BaseTaskParameters> ResponseTasks
        {
            get { return _response; }
            set { _response = value; }
        }

        /// <summary>
        /// Order is kept internal so only this assembly can read or assign it, separate from the
        /// public event and task properties.
        /// </summary>
        internal int GetOrder()
        {
            return _eventID;
        }

        internal void SetOrder(int value)
        {
            _eventID = value;
        }

        /// <summary>
        /// Determines whether auto run is selected.
        /// </summary>
        public bool IsAutoRun
        {
            get { return _isAutoRun; }
            set { _isAutoRun = value; }
        }

        /// <summary>
        /// Initializes a new instance of the EventResponsesParameters class.
        /// </summary>
        /// <param name="eventName">Instance of event parameters class.</param>
        /// <param name="tasks">List of response tasks.</param>
        public EventResponsesParameters(BaseEventParameters eventName, List<BaseTaskParameters> tasks)
        {
            // Both references are stored as given, with no null check, so a caller that later
            // edits the passed task list changes this instance's tasks too.
            _event = eventName;
            _response = tasks;
        }
    }
}
