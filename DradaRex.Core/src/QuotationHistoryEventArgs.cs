namespace DradaRex.Core {
    /// <summary>
    /// Carries the price bars returned for a history request.
    /// </summary>
    public class QuotationHistoryEventArgs : ResponseEventArgs {
        private QuotationInfo[] _quotations;

        public QuotationHistoryEventArgs(long requestId, QuotationInfo[] quotations) : base(requestId) {
            _quotations = quotations;
        }

        public QuotationInfo[] Quotations { get { return _quotations; } }
    }
}
