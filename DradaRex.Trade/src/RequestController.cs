/*
 * Tracks outstanding requests by id so each handler gets either its real response or a timeout
 * error. WaitResponse registers a handler with a wait interval in milliseconds. ProcessResponse
 * removes the entry under the lock and calls the handler outside it. Start runs TimerTick every
 * 250 ms, which posts a timeout error for expired entries to the main thread through
 * ProcessResponse. Stop cancels the timer and drops every pending entry without calling its
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace DradaRex.Trade
{
    class RequestController
    {
        /// <summary>
        /// Per-request record; the send time is taken when the record is created, not when the
        /// request goes out.
        /// </summary>
        class WaitResponseInfo
        {
            DateTime _timeSendRequest;
            long _waitInterval;
            ResponseHandler _responseHandler;

            public WaitResponseInfo(long waitInterval, ResponseHandler responseHandler)
            {
                _timeSendRequest = DateTime.UtcNow;
                _waitInterval = waitInterval;
                _responseHandler = responseHandler;
            }

            public DateTime TimeSendRequest { get { return _timeSendRequest; } }
            public long WaitInterval { get { return _waitInterval; } }
            public ResponseHandler ResponseHandler { get { return _responseHandler; } }
        }
        Timer _timer;

        object _lock = new object();
        Dictionary<long, WaitResponseInfo> _waitResponses = new Dictionary<long, WaitResponseInfo>();

        public RequestController()
        {
        }

        public void Start()
        {
            _timer = new Timer(TimerTick, null, 0, 250);
        }

        public void Stop()
        {
            _timer?.Cancel();
            _timer = null;

            lock (_lock)
            {
                _waitResponses.Clear();
            }
        }

        public void WaitResponse(long requestId, long waitInterval, ResponseHandler responseHandler)
        {
            lock (_lock)
            {
                // Dictionary.Add throws if the same request id is already waiting.
                _waitResponses.Add(requestId, new WaitResponseInfo(waitInterval, responseHandler));
            }
        }

        public void ProcessResponse(DradaRex.Core.ResponseEventArgs response)
        {
            try
            {
                WaitResponseInfo waitResponse;

                lock (_lock)
                {
                    // Removing before invoking means a later response or timeout for the same id
                    // finds nothing, so a handler runs at most once; unknown ids are ignored.
                    _waitResponses.TryGetValue(response.RequestId, out waitResponse);
                    _waitResponses.Remove(response.RequestId);
                }

                // Exceptions thrown by the handler are swallowed by the empty catch.
                waitResponse?.ResponseHandler?.Invoke(response);
            }
            catch { }
        }

        private void TimerTick(object state)
        {
            DateTime timeStart = DateTime.UtcNow;

            try
            {
                KeyValuePair<long, WaitResponseInfo>[] waitResponses;

                lock (_lock)
                {
                    // Takes a snapshot so the lock is not held while posting, and the dictionary
                    // can change during the loop.
                    waitResponses = _waitResponses.ToArray();
                }

                foreach (KeyValuePair<long, WaitResponseInfo> pair in waitResponses)
                {
                    // For example, with a 5000 ms interval and a tick 5100 ms after sending, 5100
                    // > 5000 and the timeout fires; with 250 ms ticks it can be up to about a
                    // quarter second late.
                    if ((timeStart - pair.Value.TimeSendRequest).TotalMilliseconds > pair.Value.WaitInterval)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ProcessResponse(new Core.ErrorEventArgs(pair.Key, Strings.ERR_OperationTimedOut, Core.TradeError.Internal));
                        });
                    }
                }
            }
            catch { }
        }
    }
}
