/*
 * Pings all message subscribers on a timer at the heartbeat interval once the application starts.
 * On stop it disables the timer and waits for any ping in progress to finish. The ready event is
 * signalled whenever no ping is running: each timer tick resets it for the duration of
 * PingAllSubscribers and sets it again in finally, and Stop blocks on it.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Infrastructure;
using System;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Infrastructure;
using System.Threading;
using SLog = Serilog.Log;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
    public class KeepAliveBackgroundSender : Domain.Interfaces.IStartWhenAppStarts, IStopWhenAppStops
    {
        public StartOrder Order => StartOrder.KeepAliveBackgroundSender;

        private readonly IMessageSender _messageSender;
        private readonly Timer _timer;
        private readonly ManualResetEvent _readyEvent = new ManualResetEvent(true);

        public KeepAliveBackgroundSender(Func<TimerCallback, Timer> timerFactory, IMessageSender messageSender)
        {
            _messageSender = messageSender;

            _timer = timerFactory(Run);
            _heartbeat = Heartbeat.GetHeartBeat(false);
        }

        private bool _isStarted;
        private TimeSpan _heartbeat;

        public void Start()
        {
            // Due time and period are both the heartbeat, so the first ping comes one interval
            // after Start, not immediately.
            _timer.Change(_heartbeat, _heartbeat);
            _isStarted = true;
        }

        private void Run(object? state)
        {
            // Exceptions are logged and swallowed so a failing ping does not escape the timer
            // thread, and the next tick tries again.
            try
            {
                _readyEvent.Reset();
                _messageSender.PingAllSubscribers();
            }
            catch (Exception ex)
            {
                SLog.Error(ex, "Exception while pinging all subscribers.");
            }
            finally
            {
                _readyEvent.Set();
            }
        }

        public void Stop()
        {
            if (!_isStarted)
            {
                return;
            }

            SLog.Debug("[KABS] - Stop");

            _timer?.Change(Timeout.Infinite, Timeout.Infinite);

            var success = _readyEvent.WaitOneWithWaitAction((waitCount, timeSpan) =>
                        SLog.Warning("[KABS] - Stop - Waiting on Ready Event (Iterations: {iterations}, Time Waiting {TimeWaiting})", waitCount, timeSpan), null, 1000);

            // A null result is treated as the event having been closed, and stopping fails with an
            // exception.
            if (!success.HasValue)
            {
                throw new ExpertEstimationException("The Ready event was not able to be acquired because it was already closed.");
            }
            SLog.Information("[KABS] - Stopped");
        }
    }
}
