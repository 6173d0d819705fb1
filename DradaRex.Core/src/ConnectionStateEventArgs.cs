/*
 * Reports a connection state change. Error is set only for the Unknown state, where a generic
 * exception is created, or when an exception is passed, which forces the Failed state.
 */
using System;
namespace DradaRex.Core {
    public class ConnectionStateEventArgs : EventArgs {
        private ConnectionState _state;
        private Exception _error;

        public ConnectionStateEventArgs(ConnectionState state) {
            _state = state;

            if(_state == ConnectionState.Unknown) {
                _error = new Exception("Unknown error");
            }
        }

        public ConnectionStateEventArgs(Exception ex) {
            _state = ConnectionState.Failed;
            _error = ex;
        }

        public ConnectionState State {
            get { return _state; }
        }

        public Exception Error {
            get { return _error; }
        }
    }
}
