/*
 * Checks ChunkBuffer's framing, where each message is sent behind a 4-byte big-endian length.
 * Bytes are fed in arbitrary pieces through Receive, which mimics the connector's read loop, and
 * whole messages must come out in order while partial frames wait in the buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradaRex.Net.Tcp;
using Xunit;

namespace DradaRex.Tests
{
    /// <summary>The frame rule both clients rest on: a 4-byte big-endian length, then the message.</summary>
    public class FramingTests
    {
        // Feeds the bytes as TcpConnector does: copy at FillOffset, advance it, extract until null.
        static List<byte[]> Receive(ChunkBuffer buffer, byte[] bytes)
        {
            // The bytes must fit in RecieveBuffer from FillOffset onwards; nothing here grows it.
            Array.Copy(bytes, 0, buffer.RecieveBuffer, buffer.FillOffset, bytes.Length);
            buffer.FillOffset += bytes.Length;
            var messages = new List<byte[]>();
            // ExtractChunk returns null once no complete frame is left, which ends the loop.
            for (byte[] data = buffer.ExtractChunk(); data != null; data = buffer.ExtractChunk())
                messages.Add(data);
            return messages;
        }

        [Fact]
        public void MessageSplitAcrossReadsComesOutWhole()
        {
            byte[] message = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            byte[] chunk = ChunkBuffer.CreateChunk(message);
            // 300 = 1 * 256 + 44, so the big-endian length bytes are 0, 0, 1, 44.
            Assert.Equal(new byte[] { 0, 0, 1, 44 }, chunk.Take(4).ToArray());

            var buffer = new ChunkBuffer();
            // Two bytes are not even a full length header.
            Assert.Empty(Receive(buffer, chunk.Take(2).ToArray()));
            // The header is now complete, but only 98 of the 300 message bytes have arrived.
            Assert.Empty(Receive(buffer, chunk.Skip(2).Take(100).ToArray()));
            var received = Receive(buffer, chunk.Skip(102).ToArray());

            Assert.Equal(message, Assert.Single(received));
            // Consuming the only frame leaves nothing buffered, so FillOffset returns to 0.
            Assert.Equal(0, buffer.FillOffset);
        }

        [Fact]
        public void SeveralMessagesInOneReadComeOutInOrderAndTheRestWaits()
        {
            // The empty second message becomes a frame of just the four zero length bytes.
            byte[] first = { 1, 2, 3 }, second = { }, third = { 9, 8, 7, 6 };
            byte[] bytes = ChunkBuffer.CreateChunk(first).Concat(ChunkBuffer.CreateChunk(second))
                .Concat(ChunkBuffer.CreateChunk(third)).ToArray();

            var buffer = new ChunkBuffer();
            // Withholding the last byte leaves the third frame incomplete, so only the first two
            // come out.
            var received = Receive(buffer, bytes.Take(bytes.Length - 1).ToArray());
            Assert.Equal(new[] { first, second }, received);
            Assert.Equal(third, Assert.Single(Receive(buffer, bytes.Skip(bytes.Length - 1).ToArray())));
        }
    }
}
