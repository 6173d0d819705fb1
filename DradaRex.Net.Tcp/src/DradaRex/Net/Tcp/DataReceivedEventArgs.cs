/*
 * Carries one decrypted chunk from TcpConnector to DataReceived handlers, keeping the array it was
 * given.
 */
using System;

namespace DradaRex.Net.Tcp
{
    class DataReceivedEventArgs : EventArgs
    {
        byte[] _data;
        public DataReceivedEventArgs(byte[] data)
        {
            _data = data;
        }

        public byte[] Data { get { return _data; } }

    }
}
