/*
 * Carries a login result. The success constructor sets Authenticated and both login names, while
 * the exception constructor leaves Authenticated false and the names null and passes the error to
 * ResultEventArgs.
 */
using System;

namespace DradaRex.Core {
    public class LoginEventArgs : ResultEventArgs {
        private bool _authenticated;
        private string _login;
        private string _loginMT;

        public LoginEventArgs(string login, string loginMT) {
            _authenticated = true;
            _login = login;
            _loginMT = loginMT;
        }

        public LoginEventArgs(Exception ex) :
            base(ex) {
        }

        public bool Authenticated {
            get { return _authenticated; }
        }

        public string Login {
            get { return _login; }
        }
        public string LoginMT {
            get { return _loginMT; }
        }
    }
}
