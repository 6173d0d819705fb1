/*
 * Holds one log entry with an id, a time and a message, set once in the constructor and exposed
 * read-only; values are stored without any checks.
 */
using System;

namespace DradaRex.Core {
    public class MatLogItem {
        private long _id;
        private DateTime _time;
        private string _message;

        public MatLogItem(long id, DateTime time, string message) {
            _id = id;
            _time = time;
            _message = message;
        }

        public long Id {
            get { return _id; }
        }

        public DateTime Time {
            get { return _time; }
        }

        public string Message {
            get { return _message; }
        }
    }
}
