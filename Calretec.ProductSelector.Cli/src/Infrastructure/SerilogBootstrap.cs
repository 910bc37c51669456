/*
 * Lazily builds one console logger from the shared base configuration and installs it as the
 * global Log.Logger, so later static Log calls write to the console; repeated calls return the
 * same instance.
 */
using Calretec.ProductSelector.Core;
using Serilog;
using System;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public static class SerilogBootstrap
    {
        private static ILogger? _logger;
        public static ILogger GetLoggerConsole()
        {
            if (_logger is null)
            {
                _logger = SerilogConstants.GetBaseConfiguration().WriteTo.Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}").CreateLogger();
                Log.Logger = _logger;
            }

            return _logger;
        }
    }
}
