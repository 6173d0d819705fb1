/*
 * Runs one asynchronous TCP client connection that exchanges length-prefixed messages, optionally
 * AES-encrypted with a key derived from a password. Connect resolves the host and starts
 * connecting. ConnectCallback opens the stream and starts a receive loop, in which ReceiveCallback
 * appends bytes to a ChunkBuffer, pulls out every complete message, decrypts it, raises
 * DataReceived and starts the next read. SendData encrypts a payload, prefixes it with its length
 * and begins an asynchronous write. Errors are reported through Connected or Failed, or end in
 * Disconnect, which also clears the encryption state and the traffic counters.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using DradaRex.Core;

namespace DradaRex.Net.Tcp
{
	class TcpConnector
	{
		private TcpClient _tcpClient;
		private NetworkStream _netStream;
		/// <summary>
		/// Holds bytes across reads, so a message split over several reads is still assembled.
		/// </summary>
		private ChunkBuffer _chunkRecieveBuffer;
		private string _serverName;
		private object _userToken; // any object associated with the connection
		
		// traffic stat
		private Int64 _totalBytesSent;
        /// <summary>
        /// Sent counts whole chunks after encryption, including the 4-byte prefix, while received
        /// counts raw bytes read; Disconnect resets both.
        /// </summary>
        private Int64 _totalBytesRecieved;

		// encryption
		private byte[] _salt;
		/// <summary>
		/// When null, Encrypt and Decrypt return their input unchanged.
		/// </summary>
		private AesManaged _aes;
		private ICryptoTransform _encryptor;
		private ICryptoTransform _decryptor;
		#region properties

		public string ServerName
		{
			get { return _serverName; }
		}

		public object UserToken
		{
			get { return _userToken; }
		}

		public bool IsConnected
		{
			get { return _tcpClient != null && _tcpClient.Connected; }
		}

		public Int64 TotalBytesSent
		{
			get { return _totalBytesSent; }
		}

		public Int64 TotalBytesRecieved
		{
			get { return _totalBytesRecieved; }
		}

		#endregion

		#region events

		public event EventHandler<DataReceivedEventArgs> DataReceived;
		public event EventHandler<ResultEventArgs> Connected;
		public event EventHandler<ResultEventArgs> Failed;
		public event EventHandler<EventArgs> Disconnected;
		#endregion
		#region exposed methods

		public TcpConnector()
		{
			_chunkRecieveBuffer = new ChunkBuffer();
			string[] parts = { "00000000", "0000", "0000", "0000", "000000000000" };
			// The salt is fixed and identical for every instance, so the derived key and IV depend
			// only on the password.
			_salt = Encoding.UTF8.GetBytes("{"+String.Join("-", parts)+"}");
		}

		/// <summary>
		/// A null password switches encryption off. Otherwise one Rfc2898DeriveBytes stream yields
		/// the first 32 bytes as the key and the next 16 as the IV, so the same password always
		/// gives the same pair.
		/// </summary>
		public void SetCryptPassword(string password)
		{
			if(password == null)
			{
				_aes = null;
				_encryptor = null;
				_decryptor = null;
				return;
			}

			var keyGenerator = new Rfc2898DeriveBytes(password, _salt);
			_aes = new AesManaged();
			_aes.BlockSize = 128;
			_aes.KeySize = 256;
			// Key must be taken before IV; swapping the two calls changes both values.
			_aes.Key = keyGenerator.GetBytes(_aes.KeySize / 8);
			_aes.IV = keyGenerator.GetBytes(_aes.BlockSize / 8);
			_encryptor = _aes.CreateEncryptor();
			_decryptor = _aes.CreateDecryptor();
		}

		/// <summary>
		/// Returns at once; success or a connect error arrives later through Connected from
		/// ConnectCallback, while DNS or setup errors raise Connected synchronously with an error.
		/// </summary>
		public void Connect(string server, int port, object userToken)
		{
			_serverName = server;
			_userToken = userToken;

			_tcpClient = new TcpClient(AddressFamily.InterNetworkV6);
			try
			{
				// DualMode on an IPv6 socket lets IPv4 addresses returned by DNS connect too.
				_tcpClient.Client.DualMode = true;
				IPAddress[] ipArr = Dns.GetHostAddresses(server);
				_tcpClient.BeginConnect(ipArr, port, ConnectCallback, null);
			}
			catch(Exception e)
			{
				_tcpClient?.Dispose();
				_tcpClient = null;
				_netStream = null;
				_serverName = null;
				_userToken = null;
				OnConnected(new ResultEventArgs(new TradeException(e.Message, TradeError.LostAccess)));
			}
		}

		/// <summary>
		/// Disconnected is raised only if a stream was opened, but encryption is cleared in every
		/// case, so SetCryptPassword must be called again before reuse.
		/// </summary>
		public void Disconnect()
		{
			if(_netStream != null)
			{
				_netStream?.Dispose();
				_tcpClient?.Dispose();
				_netStream = null;
				_tcpClient = null;
				_serverName = null;
				_userToken = null;
				OnDisconnected();
			}
			if(_aes != null)
			{
				_aes.Clear();
				_aes = null;
				_encryptor = null;
				_decryptor = null;
			}
			_totalBytesSent = 0;
			_totalBytesRecieved = 0;
		}

		/// <summary>
		/// Data is dropped silently when not connected. The counter grows when the write starts,
		/// not when it completes; an unencrypted 10-byte payload adds 14.
		/// </summary>
		public void SendData(byte[] data)
		{
			if(IsConnected)
			{
				byte[] chunk = ChunkBuffer.CreateChunk(Encrypt(data));

				try
				{
					_netStream.BeginWrite(chunk, 0, chunk.Length, SendCallback, null);
					_totalBytesSent += chunk.Length;
				}
				catch(Exception e)
				{
					OnFailed(new ResultEventArgs(new TradeException(e.Message, TradeError.LostAccess)));
				}
			}
		}
		#endregion
		/// <summary>
		/// Uses the AesManaged defaults, CBC with PKCS7 padding, so output is rounded up to a whole
		/// block: 10 bytes become 16, and 16 become 32.
		/// </summary>
		private byte[] Encrypt(byte[] data)
		{
			if(_aes == null)
			{
				return data;
			}
			using(var stream = new MemoryStream())
			{
				var cs = new CryptoStream(stream, _encryptor, CryptoStreamMode.Write);
				cs.Write(data,0,data.Length);
				cs.Flush();
				// Close writes the final padded block; ToArray still works on the closed
				// MemoryStream.
				cs.Close();
				return stream.ToArray();
			}
		}

		/// <summary>
		/// With a wrong key the padding check throws, which ReceiveCallback's general catch turns
		/// into Disconnect.
		/// </summary>
		private byte[] Decrypt(byte[] data)
		{
			if(_aes == null)
			{
				return data;
			}
			using(var stream = new MemoryStream())
			{
				var cs = new CryptoStream(stream, _decryptor, CryptoStreamMode.Write);
				cs.Write(data,0,data.Length);
				cs.Flush();
				cs.Close();
				return stream.ToArray();
			}
		}
		#region event wrappers

		private void OnConnected(ResultEventArgs e)
		{
			Connected?.Invoke(this, e);
		}

		private void OnFailed(ResultEventArgs e)
		{
			Failed?.Invoke(this, e);
		}

		private void OnDisconnected()
		{
			Disconnected?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region private methods

		/// <summary>
		/// The first read starts before Connected is raised, so DataReceived handlers may run
		/// before Connected handlers.
		/// </summary>
		private void ConnectCallback(IAsyncResult res)
		{
			try
			{
				_tcpClient.EndConnect(res);
				_netStream = _tcpClient.GetStream();
				_netStream.BeginRead(_chunkRecieveBuffer.RecieveBuffer, _chunkRecieveBuffer.FillOffset, _chunkRecieveBuffer.FreeSize, ReceiveCallback, null);

				OnConnected(new ResultEventArgs());
			}
			catch(SocketException e)
			{
				_netStream?.Dispose();
				_tcpClient?.Dispose();
				_netStream = null;
				_tcpClient = null;
				// OperationAborted means the socket was closed locally, so nothing is raised.
				if(e.SocketErrorCode == SocketError.OperationAborted) // socket closed by user
				{
					return;
				}

				if(e.SocketErrorCode == SocketError.AccessDenied)
				{
					OnConnected(new ResultEventArgs(new TradeException("FX GO service is unreachable", TradeError.ServerNotFound)));
				}
				else
				{
					OnConnected(new ResultEventArgs(new TradeException(e.Message, TradeError.LostAccess)));
				}
			}
			catch(Exception)
			{
				// Disconnect raises Disconnected here only if the stream was already assigned.
				Disconnect();
			}
		}

		private void SendCallback(IAsyncResult res)
		{
			try
            {
                _netStream.EndWrite(res);
            }
			catch(ObjectDisposedException) // happens when client is closed
			{

			}
			catch(NullReferenceException) // happens when server is closed
			{

			}
			catch(SocketException e)
			{
				// A reset or aborted connection ends the session; other socket errors raise Failed
				// and keep it open.
				if((e.SocketErrorCode == SocketError.ConnectionAborted || e.SocketErrorCode == SocketError.ConnectionReset))
				{
					Disconnect();
				}
				else
				{
					OnFailed(new ResultEventArgs(new TradeException("Data send failed: "+e.SocketErrorCode, TradeError.LostAccess)));
				}
			}
			catch(Exception)
			{
				Disconnect();
			}
        }

		/// <summary>
		/// One read may contain several messages or only part of one, so the loop extracts all
		/// complete messages and then reads into the remaining free space after FillOffset.
		/// </summary>
		private void ReceiveCallback(IAsyncResult res)
		{
			try
			{
				if(_netStream == null)
				{
					return;
				}
				int dataLen = _netStream.EndRead(res);
				if(dataLen == 0)
				{
					// Zero bytes means the peer closed the connection; the thrown SocketException
					// is caught below and leads to Disconnect.
					throw new System.Net.Sockets.SocketException(10101);
				}
				_totalBytesRecieved += dataLen;
				_chunkRecieveBuffer.FillOffset += dataLen;

				byte[] recvData = _chunkRecieveBuffer.ExtractChunk();
				while(recvData != null)
				{
					recvData = Decrypt(recvData);
					DataReceived?.Invoke(this, new DataReceivedEventArgs(recvData));
					recvData = _chunkRecieveBuffer.ExtractChunk();
				}
				_netStream.BeginRead(_chunkRecieveBuffer.RecieveBuffer, _chunkRecieveBuffer.FillOffset, _chunkRecieveBuffer.FreeSize, ReceiveCallback, null);
			}
			catch(ObjectDisposedException) // happens when client is closed
			{

			}
			catch(NullReferenceException) // happens when server is closed
			{

			}
			catch(System.Net.Sockets.SocketException)
			{
				Disconnect();
			}
			catch(Exception)
			{
				Disconnect();
			}
		}
		#endregion
	}

	/// <summary>
	/// Frames each message as a 4-byte big-endian length followed by the payload, and reassembles
	/// received messages in a fixed 1 MiB buffer.
	/// </summary>
	class ChunkBuffer
	{
		private const int BUFFERSIZE = 1048576; // 1Mb
		private int _offset;
		private byte[] _int32 = new byte[4];
		private byte[] _buffer = new byte[BUFFERSIZE];

		/// <summary>
		/// Example: a 3-byte payload becomes 0,0,0,3 followed by the three payload bytes.
		/// </summary>
		public static byte[] CreateChunk(byte[] data)
		{
			byte[] dataLen = BitConverter.GetBytes(data.Length);
			byte[] chunkData = new byte[dataLen.Length + data.Length];
			// BitConverter uses host order, so little-endian hosts reverse the bytes to send
			// big-endian.
			if(BitConverter.IsLittleEndian)
			{
				Array.Reverse(dataLen);
			}
			Array.Copy(dataLen, 0, chunkData, 0, dataLen.Length);
			Array.Copy(data, 0, chunkData, dataLen.Length, data.Length);
			return chunkData;
		}

		public byte[] RecieveBuffer
		{
			get => _buffer;
			set => _buffer = value;
		}

		public int FillOffset
		{
			get => _offset;
			set => _offset = value;
		}

		public int FreeSize
		{
			get => _buffer.Length - _offset;
		}

		#region private methods

		/// <summary>
		/// Returns one payload, or null if it is incomplete, then shifts any following bytes to the
		/// front.
		/// </summary>
		public byte[] ExtractChunk()
		{
			if(IsChunkReceived())
			{
				int recvDataLen = GetInt32(_buffer);
				byte[] res = new byte[recvDataLen];
				Array.Copy(_buffer, 4, res, 0, recvDataLen);
				AdjustRecieveBuffer();
				return res;
			}
			return null;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			for(var i = 0; i < _offset; i++)
			{
				sb.AppendFormat("{0} ", _buffer[i]);
			}
			return sb.ToString();
		}

		private void AdjustRecieveBuffer()
		{
			int dataLen = GetInt32(_buffer);
			// Example: offset 10 with header length 3 leaves 3 bytes, moved from index 7 to index
			// 0.
			int leftover = _offset - 4 - dataLen;
			Array.Copy(_buffer, dataLen + 4, _buffer, 0, leftover);
			_offset = leftover;
		}

		/// <summary>
		/// Both the 4-byte header and the full payload it announces must be present.
		/// </summary>
		private bool IsChunkReceived()
		{
			if(_offset < 4)
			{
				return false;
			}
			int dataLen = GetInt32(_buffer);
			if(_offset - 4 < dataLen)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the first four bytes as big-endian; _int32 is scratch space reused on every call.
		/// </summary>
		private int GetInt32(byte[] data)
		{
			if(BitConverter.IsLittleEndian)
			{
				Array.Copy(data, _int32, 4);
				Array.Reverse(_int32);
				return BitConverter.ToInt32(_int32, 0);
			}
			else
			{
				return BitConverter.ToInt32(_buffer, 0);
			}
		}
		#endregion
	}
}
