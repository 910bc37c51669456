using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Serilog;


namespace Calretec.ExpertEstimation.Utils
{
	/// <summary>
	/// Provides a way to run Tasks in a safe way that catches any exception.
	/// </summary>
	public static class ServerTaskHelpers
	{

		/// <summary>
		/// Executes the asynchronous method and catches any exception. Tasks should never be fire and forget because the Exception that is thrown has no information to 
		/// provide any information about why it failed and can silently cause failure of application and no way of diagnosing a problem.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="continueWith">The continue with.</param>
		/// <param name="actionExceptionAction">The action exception action.</param>
		/// <param name="continuationOptions">The continuation options.</param>
		/// <param name="delay">An optional parameter that can specify a delay in milliseconds before the action is invoked.</param>
		/// <returns></returns>
		public static Task RunAndCatchExceptions(Action action,
			Action<Task> continueWith = null,
			Action<Task> actionExceptionAction = null,
			TaskContinuationOptions continuationOptions = TaskContinuationOptions.None,
			int? delay = default)
		{
			// With a delay, the action runs on the continuation after the timer fires. Without
			// one, it is queued on the thread pool at once.
			var task = delay.HasValue
				? Task.Delay(delay.Value).ContinueWith(_ => action(), TaskContinuationOptions.ExecuteSynchronously)
				: Task.Run(action);

			// The returned task is the action task itself, so a caller awaiting it still observes
			// the fault. The logging continuation runs alongside it and is not awaited.
			task.ContinueWith(t => ContinueWithWork(continueWith, actionExceptionAction, t), continuationOptions);

			return task;
		}

		private static void ContinueWithWork(Action<Task> continueWith, Action<Task> actionExceptionAction, Task t)
		{
			// The exception is logged and marked as handled so that it does not surface as an
			// unobserved task exception. After that only the failure callback runs, never
			// continueWith.
			if (t.IsFaulted || t.Exception != null)
			{
				if (t.IsFaulted)
				{
					Log.Error("A task was faulted and did not complete.");
				}

				if (t.Exception != null)
				{
					t.Exception.Handle(ex =>
					{
						Log.Error(ex, "A Task has been run resulting in an Exception.");
						return true;
					});
				}

				actionExceptionAction?.Invoke(t);

				return;
			}

			continueWith?.Invoke(t);
		}

		/// <summary>
		/// Executes a <see cref="Parallel.ForEach{TSource}(IEnumerable{TSource},Parallel.Core.ParallelOptions,Action{TSource})"/>, with the given <paramref name="source"/>.  
		/// ForEach method. Equivalent to calling .AsParallel().ForAll()
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="operation">The operation</param>
		/// <param name="cancellationToken">The option CancellationToken.</param>
		/// <returns>A list of the results</returns>
		public static IEnumerable<TResult> ExecuteAsParallelForEachWithResult<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> operation, CancellationToken? cancellationToken = default)
		{
			// Results land in completion order, not in source order.
			var resultQueue = new ConcurrentQueue<TResult>();
			try
			{
				Parallel.ForEach(source, ParallelHelper.GetParallelOptions(cancellationToken ?? CancellationToken.None),
					sourceElement =>
					{
						var result = operation(sourceElement);
						resultQueue.Enqueue(result);
					});
				return resultQueue.ToArray();
			}
			catch (OperationCanceledException)
			{
				// On cancellation the caller gets null, not a partial result, so callers must
				// check for null.
				return null;
			}
		}
		/// <summary>
		/// Executes a Parallel.ForEach{TSource}(IEnumerable{TSource},Parallel.Core.ParallelOptions,Action{TSource}) ForEach, with the given source.  
		/// ForEach method. Equivalent to calling .AsParallel().ForAll()
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="operation">The operation</param>
		/// <param name="cancellationToken">The option CancellationToken.</param>
		/// <returns>A list of the results</returns>
		public static void ExecuteAsParallelForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> operation, CancellationToken? cancellationToken = default)
		{
			try
			{
				// Cancellation ends the loop quietly. Any other exception still surfaces, wrapped
				// in an AggregateException.
				Parallel.ForEach(source, ParallelHelper.GetParallelOptions(cancellationToken ?? CancellationToken.None), operation);
			}
			catch (OperationCanceledException)
			{
			}
		}

	}
}
