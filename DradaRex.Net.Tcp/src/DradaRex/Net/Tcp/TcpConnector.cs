/*
 * Asynchronous IPv4 TCP client that exchanges length-prefixed chunks, optionally AES-encrypted
 * with a key derived from a password. Connect resolves the host and connects; the outcome, success
 * or error, is always reported through the Connected event, after which a receive loop starts.
 * Each completed receive is appended to a ChunkBuffer, every complete chunk is decrypted and
 * raised through DataReceived, and the next receive is queued after any leftover bytes. SendData
 * encrypts, frames and sends each message with its own SocketAsyncEventArgs. Both peers need the
 * same password set through SetCryptPassword, and Disconnect clears the key, so it must be set
 * again before the next connection.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

using DradaRex.Core;
using System.Net;
using DradaRex.Net.Tcp.Localization;

namespace DradaRex.Net.Tcp
{
    class TcpConnector
    {
        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public event EventHandler<ResultEventArgs> Connected;
        /// <summary>
        /// Raised for send and receive errors; for undecryptable or malformed data it is followed
        /// by Disconnect.
        /// </summary>
        public event EventHandler<ResultEventArgs> Failed;
        public event EventHandler<EventArgs> Disconnected;

        Socket _socket;
        SocketAsyncEventArgs _socketConnectEventArgs;
        /// <summary>
        /// Replaced on each successful connect and set to null by Disconnect, so
        /// SocketReceive_Completed can recognise and drop completions from an earlier socket.
        /// </summary>
        SocketAsyncEventArgs _socketReceiveEventArgs;
        ChunkBuffer _chunkRecieveBuffer;

        string _serverName;
        object _userToken;

        long _totalBytesSent;
        long _totalBytesRecieved;

        /// <summary>
        /// Built from constant parts, so every instance derives the same key and IV from a given
        /// password.
        /// </summary>
        byte[] _salt;
        AesManaged _aes;
        ICryptoTransform _encryptor;
        ICryptoTransform _decryptor;

        public TcpConnector()
        {
            _socketConnectEventArgs = new SocketAsyncEventArgs();
            _socketReceiveEventArgs = new SocketAsyncEventArgs();
            _chunkRecieveBuffer = new ChunkBuffer();

            // Only a starting value; SocketConnect_Completed installs fresh receive args for every
            // connection.
            _socketReceiveEventArgs.SetBuffer(_chunkRecieveBuffer.RecieveBuffer, 0, _chunkRecieveBuffer.FreeSize);
            
            _socketConnectEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(SocketConnect_Completed);
            _socketReceiveEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(SocketReceive_Completed);

            string[] saltEntropyParts = new[]{"SALT_PART_1", "SALT_PART_2", "SALT_PART_3", "SALT_PART_4", "SALT_PART_5"};
            _salt = Encoding.UTF8.GetBytes("{" + string.Join("-", saltEntropyParts) + "}");
        }

        public string ServerName { get { return _serverName; } }
        public object UserToken { get { return _userToken; } }
        public bool IsConnected { get { return _socket != null && _socket.Connected; } }
        public long TotalBytesSent { get { return _totalBytesSent; } }
        public long TotalBytesRecieved { get { return _totalBytesRecieved; } }

        public void SetCryptPassword(string password)
        {
            if (password == null)
            {
                _aes = null;
                _encryptor = null;
                _decryptor = null;
            }
            else
            {
                // Key and IV come from one derived byte stream in turn: 32 bytes for the 256-bit
                // key, then the next 16 bytes for the IV.
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, _salt);
                _aes = new AesManaged();
                _aes.BlockSize = 128;
                _aes.KeySize   = 256;
                _aes.Key = key.GetBytes(_aes.KeySize / 8);
                _aes.IV  = key.GetBytes(_aes.BlockSize / 8);

                // The same transforms serve every message until the password is changed or
                // Disconnect clears them.
                _encryptor = _aes.CreateEncryptor();
                _decryptor = _aes.CreateDecryptor();
            }
        }

        /// <summary>
        /// Returns before the connection is made; the result arrives through Connected, on this
        /// thread if ConnectAsync completes synchronously.
        /// </summary>
        public void Connect(string server, int port, object userToken)
        {
            _serverName = server;
            _userToken = userToken;

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socketConnectEventArgs.RemoteEndPoint = new DnsEndPoint(server, port);

            try { if (!_socket.ConnectAsync(_socketConnectEventArgs)) SocketConnect_Completed(_socket, _socketConnectEventArgs); }
            catch (Exception err) 
            {
                _socket.Close();
                _socket = null;
                _serverName = null;
                _userToken = null;

                // Synchronous failures such as an invalid port are reported through Connected like
                // asynchronous ones.
                OnConnected(new ResultEventArgs(new TradeException(err.Message, TradeError.LostAccess)));
            }
        }

        public void Disconnect()
        {
            if (_socket != null)
            {
                // Waits for a receive in progress; the closed socket's last one then ends without touching the next connection.
                lock (_chunkRecieveBuffer) _socketReceiveEventArgs = null;
                _socket.Close();
                _socket = null;
                _serverName = null;
                _userToken = null;
                OnDisconnected();
            }

            // Runs even when no socket was open, so a password set before a failed connect is also
            // cleared.
            if (_aes != null)
            {
                _aes.Clear();
                _aes = null;
                _encryptor = null;
                _decryptor = null;
            }

            // Counters restart from zero for each connection.
            _totalBytesSent = 0;
            _totalBytesRecieved = 0;
        }

        public void SendData(byte[] data)
        {
            // Data passed while disconnected is dropped without any event.
            if (IsConnected)
            {
                // With encryption, AES's default CBC mode and PKCS7 padding pad a 3-byte message
                // to 16 bytes, giving a 20-byte chunk with its prefix.
                byte[] ciper = ChunkBuffer.CreateChunk(Encrypt(data));
                SocketAsyncEventArgs socketSendEventArgs = new SocketAsyncEventArgs();
                socketSendEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(SocketSend_Completed);
                socketSendEventArgs.SetBuffer(ciper, 0, ciper.Length);

                try { if (!_socket.SendAsync(socketSendEventArgs)) SocketSend_Completed(_socket, socketSendEventArgs); }
                catch (Exception err)
                {
                    // Unsubscribing lets the abandoned args be collected, since
                    // SocketSend_Completed will not run for them.
                    socketSendEventArgs.Completed -= SocketSend_Completed;
                    OnFailed(new ResultEventArgs(err));
                }
            }
        }

        byte[] Encrypt(byte[] data)
        {
            // Without a password the same array passes through unchanged.
            if (_aes == null) return data;

            using (MemoryStream stream = new MemoryStream())
            {
                var cryptoStream = new CryptoStream(stream, _encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.Flush();
                // Closing writes the final padded block; MemoryStream.ToArray still works after
                // the stream is closed.
                cryptoStream.Close();
                return stream.ToArray();
            }
        }

        byte[] Decrypt(byte[] data)
        {
            if (_aes == null) return data;

            using (MemoryStream stream = new MemoryStream())
            {
                CryptoStream cryptoStream = new CryptoStream(stream, _decryptor, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.Flush();
                // Closing checks the padding, so a wrong key or corrupted data throws
                // CryptographicException here, which the receive handler catches.
                cryptoStream.Close();
                return stream.ToArray();
            }
        }

        void OnConnected(ResultEventArgs e) { if (Connected != null) Connected(this, e); }
        void OnFailed(ResultEventArgs e) { if (Failed != null) Failed(this, e); }
        void OnDisconnected() { if (Disconnected != null) Disconnected(this, EventArgs.Empty); }

        void SocketConnect_Completed(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
            {
                if (_socket != null)
                {
                    _socket.Close();
                    _socket = null;
                }
                _serverName = null;
                _userToken = null;

                // An aborted connect, such as one cancelled by closing the socket, raises no
                // event.
                if (e.SocketError == SocketError.OperationAborted) { }
                else if (e.SocketError == SocketError.AccessDenied)
                {
                    OnConnected(new ResultEventArgs(new TradeException(Strings.MSG_ServiceUnreachable, TradeError.ServerNotFound)));
                }
                else
                {
                    // ConnectByNameError holds the resolution or connect error for DnsEndPoint
                    // targets; otherwise the message comes from the raw SocketError code.
                    OnConnected(new ResultEventArgs(new TradeException((e.ConnectByNameError ?? new SocketException((int)e.SocketError)).Message, TradeError.LostAccess)));
                }
            }
            else
            {
                // Connected fires before the first receive is queued, so handlers may send
                // immediately.
                OnConnected(new ResultEventArgs());

                try
                {
                    // A receive still pending on the previous socket keeps its SocketAsyncEventArgs busy
                    // ("operation already in progress"), so each connection receives with its own.
                    _socketReceiveEventArgs = new SocketAsyncEventArgs();
                    _socketReceiveEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(SocketReceive_Completed);
                    // Leftover bytes from a previous connection are discarded.
                    _chunkRecieveBuffer.FillOffset = 0;
                    _socketReceiveEventArgs.SetBuffer(_chunkRecieveBuffer.RecieveBuffer, _chunkRecieveBuffer.FillOffset, _chunkRecieveBuffer.FreeSize);
                    // A false return means the receive completed synchronously and its handler is
                    // not called by the socket, so it is called here.
                    if (!_socket.ReceiveAsync(_socketReceiveEventArgs))
                        SocketReceive_Completed(_socket, _socketReceiveEventArgs);
                }
                catch (Exception)
                {
                    Disconnect();
                }
            }
        }

        void SocketReceive_Completed(object sender, SocketAsyncEventArgs e)
        {
            if (e != _socketReceiveEventArgs) return; // a previous connection's receive ending
            // These errors mean the connection is lost, so they end in Disconnect and the
            // Disconnected event.
            if (e.SocketError == SocketError.ConnectionReset || e.SocketError == SocketError.ConnectionAborted || e.SocketError == SocketError.TimedOut) Disconnect();
            else if (e.SocketError != SocketError.Success)
            {
                // Shutdown, NotConnected and OperationAborted are silent; the receive loop simply
                // stops without queuing another receive.
                if (e.SocketError == SocketError.Shutdown) { }
                else if (e.SocketError == SocketError.NotConnected) { }
                else if (e.SocketError == SocketError.OperationAborted) { } 
                else OnFailed(new ResultEventArgs(new Exception("Data receive failed: " + e.SocketError.ToString())));
            }
            else
            {
                // Counts wire bytes, including length prefixes and padding.
                _totalBytesRecieved += e.BytesTransferred;

                // Zero bytes with success means the peer closed the connection gracefully.
                if (e.BytesTransferred == 0) Disconnect();
                else
                {
                    try
                    {
                        lock (_chunkRecieveBuffer)
                        {
                            // Checked again under the lock because Disconnect may have nulled the
                            // args between the first check and acquiring the lock.
                            if (e != _socketReceiveEventArgs) return;
                            // The bytes were written at the old FillOffset: 4 leftover bytes plus
                            // 100 received gives FillOffset 104.
                            _chunkRecieveBuffer.FillOffset = _chunkRecieveBuffer.FillOffset + e.BytesTransferred;

                            // Process data
                            byte[] data = _chunkRecieveBuffer.ExtractChunk();
                            while (data != null)
                            {
                                data = Decrypt(data);
                                // Handlers run synchronously on the completing thread while the
                                // buffer lock is held.
                                if (DataReceived != null) DataReceived(this, new DataReceivedEventArgs(data));
                                data = _chunkRecieveBuffer.ExtractChunk();
                            }
                            
                            // The next receive writes after the unconsumed bytes, into the space
                            // still free.
                            e.SetBuffer(_chunkRecieveBuffer.FillOffset, _chunkRecieveBuffer.FreeSize);
                            if (!_socket.ReceiveAsync(_socketReceiveEventArgs))
                                SocketReceive_Completed(_socket, _socketReceiveEventArgs);
                        }
                    }
                    catch (CryptographicException)
                    {
                        OnFailed(new ResultEventArgs(new Exception(Strings.MSG_WrongDataReceived)));
                        Disconnect();
                    }
                    catch (OverflowException)
                    {
                        OnFailed(new ResultEventArgs(new Exception(Strings.MSG_WrongDataReceived)));
                        Disconnect();
                    }
                    catch (Exception)
                    {
                        // Any other error closes the connection without raising Failed.
                        Disconnect();
                    }
                }
            }
        }

        void SocketSend_Completed(object sender, SocketAsyncEventArgs e)
        {
            // Each send uses its own args, so the handler is detached and the args disposed on
            // every path.
            e.Completed -= SocketSend_Completed;

            // A reset or aborted send is treated as connection loss; other errors only raise
            // Failed.
            if (e.SocketError == SocketError.ConnectionReset || e.SocketError == SocketError.ConnectionAborted)
            {
                Disconnect();
                e.Dispose();
            }
            else if (e.SocketError != SocketError.Success)
            {
                OnFailed(new ResultEventArgs(new Exception("Data send failed: " + e.SocketError.ToString())));
                e.Dispose();
            }
            else
            {
                // Includes the 4-byte prefix of each chunk.
                _totalBytesSent += e.BytesTransferred;
                e.Dispose();
            }
        }
    }
}
