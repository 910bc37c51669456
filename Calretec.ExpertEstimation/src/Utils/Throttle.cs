using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Properties;


namespace Calretec.ExpertEstimation.Utils
{
	/// <summary>
	/// Description: Debounces the Executions of the given function if invoked in rapid succession.
	/// Based on https://codereview.stackexchange.com/questions/136256/debounce-and-throttle-helper-class-for-c.
	/// </summary>
	public sealed class Throttle
	{

		/// <summary>
	    /// Default Delay in milliseconds afterwards before allowing another function to be called.
	    /// </summary>
	   private const int DefaultDelay = 0;

		/// <summary>
		/// The default timeout, this is time to allow for requests to be in the queue waiting to be executed to complete.
		/// For Instance if the downstream service is too slow the Timeout must be allows to be increased or an exception 
		/// will be thrown stating that the wait time has exceeded the timeout.
		/// </summary>
		private const int DefaultTimeout = 1500;

	    /// <summary>
	    /// The delay
	    /// </summary>
	    private readonly int _delay;
		/// <summary>
		/// The timeout
		/// </summary>
		private readonly int _timeout;

	    /// <summary>
	    /// The inner gate.
	    /// </summary>
	    private readonly AutoResetEvent _inner = new AutoResetEvent(true);
		/// <summary>
		/// The outer gate.
		/// </summary>
		private readonly AutoResetEvent _outer = new AutoResetEvent(true);
		
	    /// <summary>
	    /// Token source for cancelling task.
	    /// </summary>
	    private CancellationTokenSource _tokenSource = new CancellationTokenSource();

	    /// <summary>
	    /// Initializes a new instance of the <see cref="Throttle"/> class.
	    /// </summary>
	    /// <param name="delay">The delay of execution.</param>
	    public Throttle(int delay = DefaultDelay, int timeout = DefaultTimeout)
	    {
			_delay = delay;
			_timeout = timeout;
		}

	    /// <summary>
	    ///     Allow a single call to succeed within the given delay.
	    /// </summary>
	    /// <typeparam name="TResult"></typeparam>
	    /// <param name="function">The function.</param>
	    /// <returns></returns>
	    public TResult Limit<TResult>(Func<TResult> function)
	    {
		    var result = default(TResult);
		    Limit(() => result = function(), false);
		    return result;
	    }

	    /// <summary>
	    /// Issues the cancellation.
	    /// </summary>
	    public void IssueCancellation()
	    {
		    _tokenSource.Cancel();
	    }

	    /// <summary>
	    /// Limits function and automatically issues cancellation if another function is waiting in the queue waiting to execute
	    /// </summary>
	    /// <param name="function">The function.</param>
	    public void LimitWithCancellation(Action<CancellationToken> function)
	    {
		    Limit(() => function(_tokenSource.Token), true);
	    }


	    /// <summary>
	    ///     Allow a single call to succeed within the given delay.
	    /// </summary>
	    /// <param name="function">The function.</param>
	    public void Limit(Action function, bool cancelRunningTask = false)
		{
			// The outer gate admits one caller at a time into the wait. A caller arriving while
			// another is already waiting returns at once without running its function.
			if (!_outer.WaitOne(0))
				return;
	        if (cancelRunningTask)
	        {
		        // Cancelling here signals the function that is currently running, so the waiting
		        // call can take over sooner.
		        _tokenSource.Cancel();
	        }
			// The outer gate is released before throwing so that later calls are not locked out
			// after a timeout.
			if (!_inner.WaitOne(_timeout))
			{
				_outer.Set();
				throw new ThrottleException(Resources.ThrottleTimeoutException, new StackTrace(true));
			}
			
		    try
		    {
			    // A cancelled token source is replaced only on the cancelling path, so the new
			    // function receives a fresh token that has not been cancelled. The outer gate
			    // stays closed until then, so the next caller cancels the new source.
			    if (_tokenSource.IsCancellationRequested & cancelRunningTask)
			    {
				    _tokenSource.Dispose();
				    _tokenSource = new CancellationTokenSource();
			    }

				_outer.Set();

			    function();
				
				// With a delay, the inner gate stays closed for that many milliseconds after the
				// function finishes, which spaces out consecutive runs.
				if (_delay > 0)
				{
					Task.Delay(_delay).ContinueWith(_ => _inner.Set());
				}
				else
				{
					_inner.Set();
				}
			}
		    catch (Exception)
		    {
			    // The gate is reopened on failure, so one exception does not block every later
			    // call until the timeout.
			    _inner.Set();
			    throw;
		    }
		}

	    /// <summary>
	    /// Throttle Max Timeout Exceeded Exception.
	    /// </summary>
	    public sealed class ThrottleException : Exception
	    {
		    /// <summary>
		    /// The stack trace
		    /// </summary>
		    private readonly StackTrace _stackTrace;

		    /// <summary>
		    /// Initializes a new instance of the <see cref="ThrottleException"/> class.
		    /// </summary>
		    /// <param name="message">The message.</param>
		    /// <param name="stackTrace"></param>
		    public ThrottleException(string message, StackTrace stackTrace = null) : base(message)
		    {
			    // Holds the stack captured where the timeout occurred, because the exception's own
			    // trace is empty until it is thrown.
			    _stackTrace = stackTrace;
		    }


		    /// <inheritdoc />
		    /// <summary>
		    /// Gets a string representation of the current exceptions StackTrace or
		    /// injected StackTrace.
		    /// </summary>
		    public override string StackTrace => _stackTrace != null ? _stackTrace.ToString() : base.StackTrace;
	    }
	}
}
