using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ParallelExtensions
    {
        /// <summary>
        /// Runs the body for every item with at most maxDegreeOfParallelism bodies running at once;
        /// the returned task ends when all have ended and faults with the bodies' exceptions.
        /// </summary>
        public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, int maxDegreeOfParallelism, Func<T, Task> body)
        {
            var queue = new ConcurrentQueue<T>(source);
            var workers = Enumerable.Range(0, Math.Max(1, maxDegreeOfParallelism))
                .Select(_ => Task.Run(async () =>
                {
                    while (queue.TryDequeue(out var item))
                    {
                        await body(item).ConfigureAwait(false);
                    }
                }));

            return Task.WhenAll(workers.ToArray());
        }
    }
}
