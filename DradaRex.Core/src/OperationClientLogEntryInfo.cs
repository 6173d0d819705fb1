/*
 * Same shape as OperationBinaryOptionInfo: an OperationInfo with a log text that sets the
 * inherited id and time fields directly.
 */
using System;
namespace DradaRex.Core {
    public class OperationClientLogEntryInfo : OperationInfo {
        private string _logEntry;

        public OperationClientLogEntryInfo(long id, DateTime time, string logEntry) {
            _id = id;
            _time = time;
            _logEntry = logEntry;
        }

		public string LogEntry {
            get { return _logEntry; }
        }
    }
}
