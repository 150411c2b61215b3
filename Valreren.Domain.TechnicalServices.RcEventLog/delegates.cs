/*
 * Event arguments that carry the list of events written to a file, plus two delegate signatures
 * that return data through out parameters and report success as a bool.
 */
using System.Collections.Generic;
namespace Valreren.Domain.TechnicalServices.RcEventLog
{

    public class EventsWrittenToFileEventArgs : System.EventArgs
    {
        List<RcGeneralEvent> m_EventsWrittenToFile;
        public List<RcGeneralEvent> EventsWrittenToFile
        {
            get
            {
                return m_EventsWrittenToFile;
            }
            set
            {
                this.m_EventsWrittenToFile = value;
            }
        }
    }

    public delegate bool GetActiveContainersDelegate(out List<string> containerIDs);
    public delegate bool GetLogSettingsDelegate(out int keepForMonths, out int newCargoDays, out string logFilesFolder, out string siteName);

}
