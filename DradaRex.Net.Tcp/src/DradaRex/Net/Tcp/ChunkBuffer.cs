/*
 * Frames byte messages with a 4-byte big-endian length prefix and reassembles them from a buffer
 * that a socket fills. The caller writes received bytes into RecieveBuffer starting at FillOffset,
 * advances FillOffset by the count, then calls ExtractChunk until it returns null. Each extracted
 * chunk is removed by shifting the remaining bytes to the front, so a partly received next chunk
 * stays at offset 0.
 */
using System;
using System.Linq;
using System.Text;

namespace DradaRex.Net.Tcp
{
    class ChunkBuffer
    {
        public static byte[] CreateChunk(byte[] data)
        {
            byte[] int32 = BitConverter.GetBytes(data.Length);
            byte[] buffer = new byte[int32.Length + data.Length];

            // Reversing on little-endian hosts puts the prefix in big-endian order, so a 5-byte
            // payload is sent as 00 00 00 05 followed by the 5 bytes.
            if (BitConverter.IsLittleEndian) Array.Reverse(int32);

            Array.Copy(int32, 0, buffer, 0, int32.Length);
            Array.Copy(data, 0, buffer, int32.Length, data.Length);

            return buffer;
        }

        const int BUFFERSIZE = 1024 * 1024; // 1 Mb
        /// <summary>
        /// Scratch space that GetInt32 reuses to reverse the prefix without allocating on every
        /// call.
        /// </summary>
        readonly byte[] _int32 = new byte[4];
        byte[] _buffer = new byte[BUFFERSIZE];
        int _offset;

        public byte[] RecieveBuffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }

        public int FillOffset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public int FreeSize
        {
            get { return _buffer.Length - _offset; }
        }

        public byte[] ExtractChunk()
        {
            if (IsChunkReceived())
            {
                // The payload starts right after the 4 prefix bytes.
                int dataLength = GetInt32(_buffer);
                byte[] data = new byte[dataLength];
                Array.Copy(_buffer, 4, data, 0, dataLength);

                AdjustRecieveBuffer();
                return data;
            }

            return null;
        }

        void AdjustRecieveBuffer()
        {
            int dataLength = GetInt32(_buffer);
            // Bytes after the extracted chunk: with FillOffset 20 and a 10-byte payload, 20 - 4 -
            // 10 = 6 bytes move to the front and FillOffset becomes 6.
            int leftDataSize = _offset - 4 - dataLength;

            Array.Copy(_buffer, dataLength + 4, _buffer, 0, leftDataSize);
            _offset = leftDataSize;
        }

        bool IsChunkReceived()
        {
            if (_offset < 4) return false;
            int dataSize = GetInt32(_buffer);
            // A chunk counts as received only when the whole payload is present; extra bytes
            // beyond it are allowed.
            if (_offset - 4 < dataSize) return false;

            return true;
        }

        int GetInt32(byte[] data)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Copy(data, _int32, 4);
                Array.Reverse(_int32);
                return BitConverter.ToInt32(_int32, 0);
            }

            return BitConverter.ToInt32(_buffer, 0);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _offset; i++) sb.AppendFormat("{0} ", _buffer[i]);
            return sb.ToString();
        }


    }
}
