/*
 * Carries one sub-account change: the account id, whether the account is enabled, and its
 * percent-or-lots value, all fixed at construction and stored without checks.
 */
namespace DradaRex.Core {
    public class MatSubAccountUpdateInfo {
        private long _accountId;
        private bool _enabled;
        private decimal _percentOrLots;

        public MatSubAccountUpdateInfo(long accountId, bool enabled, decimal percentOrLots) {
            _accountId = accountId;
            _enabled = enabled;
            _percentOrLots = percentOrLots;
        }

        public long AccountId {
            get { return _accountId; }
        }
        public bool Enabled {
            get { return _enabled; }
        }
		public decimal PercentOrLots {
            get { return _percentOrLots; }
        }
    }
}
