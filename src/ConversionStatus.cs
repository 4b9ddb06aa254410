namespace HCW2VideoDecoder
{
    using System.Collections.Generic;

    /// <summary>
    /// Carries the frame counts, the messages for the main window and the log entries for
    /// Log.txt. Every change to the counts or the messages raises StatusChangedEvent.
    /// </summary>
    public class ConversionStatus
    {
        public delegate void StatusChangedDelegate();

        public event StatusChangedDelegate StatusChangedEvent;

        private int m_totalFramesDetected;

        private int m_totalFramesConverted;

        private List<string> m_messages = new List<string>();

        private List<string> m_logEntries = new List<string>();

        public void AddMessage(string message)
        {
            m_messages.Add(message);

            OnStatusChanged();
        }

        public void AddLogEntry(string logEntry)
        {
            m_logEntries.Add(logEntry);
        }

        private void OnStatusChanged()
        {
            if (StatusChangedEvent != null)
            {
                StatusChangedEvent();
            }
        }

        public int TotalFramesDetected
        {
            get { return m_totalFramesDetected; }
            set
            {
                m_totalFramesDetected = value;

                OnStatusChanged();
            }
        }

        public int TotalFramesConverted
        {
            get { return m_totalFramesConverted; }
            set
            {
                m_totalFramesConverted = value;

                OnStatusChanged();
            }
        }

        /// <summary>
        /// The main window lists these and then clears the list.
        /// </summary>
        public List<string> Messages
        {
            get { return m_messages; }
        }

        public List<string> LogEntries
        {
            get { return m_logEntries; }
        }
    }
}
