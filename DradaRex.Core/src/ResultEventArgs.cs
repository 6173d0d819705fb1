/*
 * Base event data for results: Error stays null from the parameterless constructor and holds the
 * passed exception otherwise.
 */
using System;

namespace DradaRex.Core {
    public class ResultEventArgs : EventArgs {
        private Exception _error;

        public ResultEventArgs() {
            
        }
        public ResultEventArgs(Exception ex) {
            _error = ex;
        }

        public Exception Error {
            get { return _error; }
        }
    }
}
