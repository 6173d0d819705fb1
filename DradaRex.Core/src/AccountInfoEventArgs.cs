/*
 * Carries the AccountInfo array answering one request; the array reference is stored as passed, so
 * later changes by the caller show through.
 */
namespace DradaRex.Core {
    public class AccountInfoEventArgs : ResponseEventArgs {
        private AccountInfo[] _accounts;
        public AccountInfoEventArgs(long requestId, AccountInfo[] accounts) : base(requestId) {
            _accounts = accounts;
        }
        public AccountInfo[] Accounts { get { return _accounts; } }
    }
}
