/*
 * Carries the InstrumentInfo array answering one request; the array is stored by reference and
 * returned unchanged through Instruments.
 */
namespace DradaRex.Core {
    public class InstrumentInfoEventArgs : ResponseEventArgs {
        private InstrumentInfo[] _instruments;

        public InstrumentInfoEventArgs(long requestId, InstrumentInfo[] instruments)
            : base(requestId) {
            _instruments = instruments;
        }

        public InstrumentInfo[] Instruments { get { return _instruments; } }
    }
}
