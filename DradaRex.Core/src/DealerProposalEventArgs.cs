/*
 * Carries a dealer's bid and ask for one request together with a dealer request id; all three
 * values are stored as given, with no rounding or check that bid is below ask.
 */
namespace DradaRex.Core {
    public class DealerProposalEventArgs : ResponseEventArgs {
        private long _dealerRequestId;
        private decimal _bid;
        private decimal _ask;

        public DealerProposalEventArgs(long requestId, long dealerRequestId, decimal bid, decimal ask) : base(requestId) {
            _dealerRequestId = dealerRequestId;
            _bid = bid;
            _ask = ask;
        }

        public long DealerRequestId { get { return _dealerRequestId; } }
        public decimal Bid { get { return _bid; } }
        public decimal Ask { get { return _ask; } }
    }
}
