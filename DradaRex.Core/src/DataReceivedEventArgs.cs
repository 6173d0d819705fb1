/*
 * Wraps received bytes for an event, keeping the caller's array reference rather than a copy.
 */
using System;

namespace DradaRex.Core
{
    public class DataReceivedEventArgs : EventArgs
    {
        private byte[] _data;

        public DataReceivedEventArgs(byte[] data)
        {
            _data = data;
        }

        public byte[] Data
        {
            get { return _data; }
        }
    }
}
