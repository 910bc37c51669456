// Stand-in for SerilogMetrics' timed operation: logs when an operation begins and, when it is
// disposed, how long it took (at a second level when it ran past a given limit).
using System;
using System.Diagnostics;
using System.Linq;
using Serilog;
using Serilog.Events;

namespace SerilogMetrics
{
    /// <summary>
    /// Times one operation from construction to Dispose and writes the begin, completed or
    /// exceeded message to the logger.
    /// </summary>
    public sealed class TimedOperation : IDisposable
    {
        public const string DefaultBeginningMessage = "Beginning operation {TimedOperationId}: {TimedOperationDescription}";
        public const string DefaultCompletedMessage = "Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)";
        public const string DefaultExceededMessage = "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)";

        private readonly ILogger _logger;
        private readonly string _identifier;
        private readonly string _description;
        private readonly LogEventLevel _level;
        private readonly TimeSpan? _warnIfExceeds;
        private readonly LogEventLevel _levelExceeds;
        private readonly string _completedMessage;
        private readonly string _exceededMessage;
        private readonly object[] _propertyValues;
        private readonly Stopwatch _stopwatch;
        private bool _disposed;

        public TimedOperation(ILogger logger, string description, string identifier, LogEventLevel level,
            TimeSpan? warnIfExceeds, LogEventLevel levelExceeds, string beginningMessage, string completedMessage,
            string exceededMessage, object[] propertyValues)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _description = description;
            _identifier = identifier ?? Guid.NewGuid().ToString();
            _level = level;
            _warnIfExceeds = warnIfExceeds;
            _levelExceeds = levelExceeds;
            _completedMessage = completedMessage ?? DefaultCompletedMessage;
            _exceededMessage = exceededMessage ?? DefaultExceededMessage;
            _propertyValues = propertyValues ?? new object[0];

            _logger.Write(_level, beginningMessage ?? DefaultBeginningMessage,
                new object[] { _identifier, _description }.Concat(_propertyValues).ToArray());
            _stopwatch = Stopwatch.StartNew();
        }

        public TimeSpan Elapsed => _stopwatch.Elapsed;

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _stopwatch.Stop();
            var elapsed = _stopwatch.Elapsed;

            if (_warnIfExceeds.HasValue && elapsed > _warnIfExceeds.Value)
            {
                _logger.Write(_levelExceeds, _exceededMessage,
                    new object[] { _identifier, _description, _warnIfExceeds.Value, elapsed, (long)elapsed.TotalMilliseconds }
                        .Concat(_propertyValues).ToArray());
            }
            else
            {
                _logger.Write(_level, _completedMessage,
                    new object[] { _identifier, _description, elapsed, (long)elapsed.TotalMilliseconds }
                        .Concat(_propertyValues).ToArray());
            }
        }
    }
}
