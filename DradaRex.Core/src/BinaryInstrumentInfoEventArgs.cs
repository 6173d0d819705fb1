/*
 * Carries the BinaryInstrumentInfo entries answering one request, next to the request id kept by
 * ResponseEventArgs; the array is stored by reference, not copied.
 */
namespace DradaRex.Core {
    public class BinaryInstrumentInfoEventArgs : ResponseEventArgs {
        private BinaryInstrumentInfo[] _instruments;

        public BinaryInstrumentInfoEventArgs(long requestId, BinaryInstrumentInfo[] instruments)
            : base(requestId) {
            _instruments = instruments;
        }

        public BinaryInstrumentInfo[] Instruments { get { return _instruments; } }
    }
}
