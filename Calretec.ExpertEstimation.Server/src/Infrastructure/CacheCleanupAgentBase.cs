/*
 * Base for agents that regularly purge expired items from caches, one cache per calculation
 * context type. The constructor finds each concrete ICalculationContext in two assemblies, closes
 * the subclass's generic CacheContainer type over each one, and resolves the result from the
 * container. Start runs a timer every CleanupPeriod minutes. A tick returns at once if the
 * previous tick is still running; otherwise it purges every cache while a manual-reset event is
 * held unsignalled. Stop halts the timer, waits for that event and drops the caches.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public abstract class CacheCleanupAgentBase : Domain.Interfaces.IStartWhenAppStarts, IStopWhenAppStops
    {
        private IPurgeCacheItems[] _cacheContainers;
        /// <summary>
        /// Signalled when no cleanup runs; StartCleanup resets it for the length of a purge so Stop
        /// can wait. Because it is manual-reset, waiting on it does not use up the signal.
        /// </summary>
        private readonly ManualResetEvent _lock = new ManualResetEvent(true);
        private bool _inProgress;
        private bool _isStarted;
        private Timer _timer;

        protected CacheCleanupAgentBase()
        {
            // This runs during base construction, so a subclass's CacheContainer must not depend
            // on fields set by the subclass's own constructor.
            var calculationContexts = CalculationContexts();

            _cacheContainers = calculationContexts.Select(context =>
            {
                // CacheContainer must be an open generic type with one type parameter, which each
                // context type closes. Every resolved object must implement IPurgeCacheItems, or
                // the Cast throws.
                var type = CacheContainer.MakeGenericType(context);
                return IoC.Container.Resolve(type);
            }).Cast<IPurgeCacheItems>().ToArray();
        }

        public Domain.StartOrder Order => Domain.StartOrder.BackupAgent;

        public void Start()
        {
            // The first run and the period are both CleanupPeriod minutes: with 10, the first
            // cleanup comes 10 minutes after Start and then every 10 minutes.
            var dueTime = TimeSpan.FromMinutes(CleanupPeriod);
            var period = TimeSpan.FromMinutes(CleanupPeriod);
            _timer = new Timer(StartCleanup, null, dueTime, period);
            _isStarted = true;

            Log.Information(
                "[{Tag}] - Start - Cleanup Agent started. Agent will run every {CleanUpMinutes} minutes",
                Tag, CleanupPeriod);
        }

        public void Stop()
        {
            if (!_isStarted)
            {
                return;
            }

            Log.Debug("[{Tag}] - Stop", Tag);

            _timer.Change(Timeout.Infinite, Timeout.Infinite);

            if (_lock.WaitOneWithWaitAction(
                    (waitCount, timeSpan) =>
                    {
                        Log.Warning(
                            "[{Tag}] - Stop - Waiting on Ready Event (Iterations: {Iterations}, Time Waiting {TimeWaiting})",
                            Tag, waitCount, timeSpan);
                    }).HasValue == false)
            {
                throw new global::Calretec.ExpertEstimation.Exceptions.ExpertEstimationException(
                    "The Ready event was not able to be acquired because it was already closed.");
            }

            // The caches are dropped only after any running cleanup has finished.
            _cacheContainers = null;

            Log.Information("[{Tag}] - Stopped", Tag);
        }

        protected abstract int CleanupPeriod { get; }

        protected abstract Type CacheContainer { get; }

        protected abstract string Tag { get; }

        private static Type[] CalculationContexts()
        {
            var allContexts = CoreContexts().Concat(DomainContexts());

            // Keeps concrete classes assignable to ICalculationContext; interfaces and abstract
            // types cannot close the cache type usefully.
            return allContexts.Where(
                    context => !context.IsInterface && !context.IsAbstract &&
                               context.IsAssignableTo<global::Calretec.ExpertEstimation.Calculations.Contexts.ICalculationContext>())
                .ToArray();
        }

        private static Type[] CoreContexts()
        {
            return Assembly.GetAssembly(typeof(IAmCoreProject)).GetTypes();
        }

        private static Type[] DomainContexts()
        {
            return Assembly.GetAssembly(typeof(Domain.Interfaces.IAmDomainProject)).GetTypes();
        }

        private void StartCleanup(object state)
        {
            // If the process didn't finish the previous time
            // Then don't run it this time around.
            if (_inProgress)
            {
                return;
            }

            // Timer callbacks can overlap on thread-pool threads. This flag and the reset below
            // mark a run as in progress.
            _inProgress = true;
            _lock.Reset();

            Log.Debug(
                "[{Tag}] - StartCleanup - Beginning cache cleanup (Caches: {CacheCount}, Formula: {CachedObjectCount})",
                Tag, _cacheContainers.Length, _cacheContainers.Sum(i => i.GetCurrentCacheCount()));

            // The catch stops a failing purge from leaving the flag set and the event reset, which
            // would skip every later run and keep Stop waiting.
            try
            {
                var expiredItemsRemoved = _cacheContainers.Sum(cache => cache.PurgeExpiredCacheItems());
                Log.Debug("[{Tag}] - StartCleanup - Cache has been cleaned ({RemovedObjectCount} formula removed from cache)",
                        Tag, expiredItemsRemoved);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[{Tag}] - StartCleanup - An error occured while cleaning up caches", Tag);
            }

            _inProgress = false;
            _lock.Set();
        }
    }
}
