/*
 * Waits on an event handle in slices of timeOut milliseconds, running whenWaiting after each
 * unsignalled slice, until it is signalled, cancelWait returns true, or the handle closes.
 */
using System;
using System.Threading;
namespace Calretec.ExpertEstimation.Extensions
{
	public static class EventWaitHandleExtensions
	{
		public static bool? WaitOneWithWaitAction(this EventWaitHandle handle, Action<int, TimeSpan> whenWaiting, Func<int, bool> cancelWait = null, int timeOut = 1000)
		{
			var waitingSeconds = 0;

			var startTime = DateTime.Now;
			while (cancelWait?.Invoke(waitingSeconds) != true && !handle.SafeWaitHandle.IsClosed)
			{
				try
				{
					if (handle.WaitOne(timeOut))
					{
						return true;
					}
				}
				catch (ObjectDisposedException)
				{
					// Disposal during the wait gives null, so callers can tell it apart from
					// false, which means cancelled or closed.
					return null;
				}

				var duration = DateTime.Now.Subtract(startTime);
				whenWaiting(waitingSeconds, duration);
				waitingSeconds++;
			}
			return false;
		}
	}
}
