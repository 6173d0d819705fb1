/*
 * Tracks outstanding trade requests by id, each with a time limit and a response handler. A 250 ms
 * dispatcher timer checks for requests that have run out of time. ProcessResponse delivers a real
 * response, or a timeout error built by the timer, to the request's handler exactly once, and then
 * removes the entry. Start must be called for timeouts to fire. Stop drops all pending entries
 * without calling their handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Threading;

using DradaRex.Core;
using DradaRex.Terminal.Localization;
using ResponseHandler = DradaRex.Trade.ResponseHandler;


namespace DradaRex.Terminal.Controllers
{
	internal class RequestController
	{
		/// <summary>
		/// Records the UTC time of registration, so elapsed time can be measured against
		/// WaitInterval, which is in milliseconds.
		/// </summary>
		private class WaitResponseInfo
		{
			private DateTime _timeSendRequest;
			private long _waitInterval;
			private ResponseHandler _responseHandler;

			public WaitResponseInfo(long waitInterval, ResponseHandler responseHandler)
			{
				_timeSendRequest = DateTime.UtcNow;
				_waitInterval = waitInterval;
				_responseHandler = responseHandler;
			}

			public DateTime TimeSendRequest
			{
				get { return _timeSendRequest; }
			}

			public long WaitInterval
			{
				get { return _waitInterval; }
			}

			public ResponseHandler ResponseHandler
			{
				get { return _responseHandler; }
			}
		}

		private DispatcherTimer _timer;
		private Dictionary<long, WaitResponseInfo> _waitResponses;

		public RequestController()
		{
			_timer = new DispatcherTimer();
			_timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
			_timer.Tick += this.Timer_Tick;

			_waitResponses = new Dictionary<long, WaitResponseInfo>();
		}

		#region Methods

		public void Start()
		{
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
			_waitResponses.Clear();
		}

		/// <summary>
		/// Dictionary.Add throws if the request id is already waiting, so each pending request id
		/// must be unique.
		/// </summary>
		public void WaitResponse(long requestId, long waitInterval, ResponseHandler responseHandler)
		{
			_waitResponses.Add(requestId, new WaitResponseInfo(waitInterval, responseHandler));
		}

		/// <summary>
		/// Responses whose id is not pending are ignored, such as a late reply after a timeout. The
		/// entry is removed before the handler runs, so the handler may register a new wait without
		/// clashing with the old entry.
		/// </summary>
		public void ProcessResponse(ResponseEventArgs response)
		{
			if (_waitResponses.ContainsKey(response.RequestId))
			{
				WaitResponseInfo info = _waitResponses[response.RequestId];
				_waitResponses.Remove(response.RequestId);
				info.ResponseHandler(response);
			}
		}

		#endregion Methods

		#region Event Handlers

		/// <summary>
		/// The loop works on a copy because ProcessResponse removes entries, which would break the
		/// enumeration of the live dictionary. For example, with a 5000 ms interval a request is
		/// timed out on the first tick after 5000 ms have passed, up to about 250 ms late.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			DateTime now = DateTime.UtcNow;

			Dictionary<long, WaitResponseInfo> waitResponses = new Dictionary<long, WaitResponseInfo>(_waitResponses);
			foreach (var entry in waitResponses)
			{
				if ((now - entry.Value.TimeSendRequest).TotalMilliseconds > entry.Value.WaitInterval)
				{
					this.ProcessResponse(new DradaRex.Core.ErrorEventArgs(entry.Key, Strings.MSG_OperationTimedOut, Core.TradeError.TimeOut));
				}
			}
		}

		#endregion Event Handlers
	}
}
