/*
 * Periodic timer built on a CancellationTokenSource that waits the due time, then calls the
 * callback once per period until cancelled. By default each call goes to Task.Run, so slow
 * callbacks can overlap. When waitForCallbackBeforeNextPeriod is true, the call runs inline and
 * the period starts after it returns. If it is cancelled during the first delay, the loop never
 * starts, because of NotOnCanceled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DradaRex.Trade
{
    public class Timer : CancellationTokenSource
    {
        public Timer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod, bool waitForCallbackBeforeNextPeriod = false)
        {
            Task.Delay(millisecondsDueTime, Token)
                .ContinueWith(async (t, s) =>
                {
                    var tuple = (Tuple<Action<object>, object>)s;
                    while (!IsCancellationRequested)
                    {
                        if(waitForCallbackBeforeNextPeriod)
                        {
                            tuple.Item1(tuple.Item2);
                        }
                        else
                        {
                            Task.Run(() => {
                                tuple.Item1(tuple.Item2);
                            });
                        }

                        await Task.Delay(millisecondsPeriod, Token)
                            .ConfigureAwait(false);
                    }
                },
                Tuple.Create(callback, state),
                CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.NotOnFaulted,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Cancels the token before base disposal so the loop stops.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cancel();
            }

            base.Dispose(disposing);
        }
    }
}
