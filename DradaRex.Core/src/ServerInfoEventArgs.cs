/*
 * Carries the ServerInfo answering one request; the reference is stored as passed and may be null
 * if the caller passes null.
 */
namespace DradaRex.Core {
    public class ServerInfoEventArgs : ResponseEventArgs {
        private ServerInfo _serverInfo;

        public ServerInfoEventArgs(long requestId, ServerInfo serverInfo) : base(requestId) {
            _serverInfo = serverInfo;
        }

        public ServerInfo ServerInfo { get { return _serverInfo; } }
    }
}
