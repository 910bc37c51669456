/*
 * Lazily creates the logger from the core base configuration on first call, sets it as the global
 * Log.Logger, and returns the same instance afterwards.
 */
using Calretec.ProductSelector.Core;
using Serilog;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public static class SerilogBootstrap
    {
        static ILogger _logger;

        public static ILogger GetLoggerWpf()
        {
            if (_logger is null)
            {
                _logger = SerilogConstants.GetBaseConfiguration()
                    .CreateLogger();
                Log.Logger = _logger;
            }

            return _logger;
        }
    }
}
