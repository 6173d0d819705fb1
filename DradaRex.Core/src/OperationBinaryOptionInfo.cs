/*
 * An OperationInfo carrying a log text; the constructor sets the inherited protected id and time
 * fields directly.
 */
using System;

namespace DradaRex.Core {

    public class OperationBinaryOptionInfo : OperationInfo {
        private string _logEntry;

        public OperationBinaryOptionInfo(long id, DateTime time, string logEntry) {
            _id = id;
            _time = time;
            _logEntry = logEntry;
        }

        public string LogEntry {
            get { return _logEntry; }
        }
    }
}
