/*
 * Adds a Serilog sink extension that plugs the plain console sink into a WriteTo chain, and holds
 * a colour table for each log level built from LogEntryPalette values. The extension only
 * constructs the sink and passes it to Sink. Level filtering therefore happens inside the sink
 * itself, not in Serilog's own sink-level restriction.
 */
using Calretec.ExpertEstimation.Logging.Sinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Logging.Extensions
{
    /// <summary>
    /// Set of methods used in configuration of logger sinks...
    /// </summary>
    public static class LoggerSinkConfigurationExtensions
    {
        /// <summary>
        /// Called as WriteTo.StockStandardConsole(). The sink drops events below the given level,
        /// which is Information by default, so Debug and Verbose events never reach the console.
        /// </summary>
        public static LoggerConfiguration StockStandardConsole(
            this LoggerSinkConfiguration loggerConfiguration,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Information)
        {
            // Returns the LoggerConfiguration from Sink, so further configuration calls can be
            // chained.
            return loggerConfiguration.Sink(
                new StockStandardWriteToTheConsoleSink(restrictedToMinimumLevel));
        }

        /// <summary>
        /// Colours keyed by each of the six Serilog levels. Every level but Fatal has a black
        /// background, and the text goes from dark grey through white to yellow and red as severity
        /// rises. Fatal alone uses a dark red background, which sets it apart from Error, whose
        /// highlight is also red.
        /// </summary>
        private static readonly IDictionary<LogEventLevel, LogEntryPalette> _defaultPalettes =
            new Dictionary<LogEventLevel, LogEntryPalette>
            {
                {
                LogEventLevel.Verbose,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.Black,
                        BaseText = ConsoleColor.DarkGray,
                        Highlight = ConsoleColor.Black,
                        HighlightText = ConsoleColor.Gray
                    }
                },
                {
                LogEventLevel.Debug,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.Black,
                        BaseText = ConsoleColor.Gray,
                        Highlight = ConsoleColor.Black,
                        HighlightText = ConsoleColor.White
                    }
                },
                {
                LogEventLevel.Information,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.Black,
                        BaseText = ConsoleColor.White,
                        Highlight = ConsoleColor.DarkBlue,
                        HighlightText = ConsoleColor.White
                    }
                },
                {
                LogEventLevel.Warning,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.Black,
                        BaseText = ConsoleColor.Yellow,
                        Highlight = ConsoleColor.DarkYellow,
                        HighlightText = ConsoleColor.White
                    }
                },
                {
                LogEventLevel.Error,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.Black,
                        BaseText = ConsoleColor.Red,
                        Highlight = ConsoleColor.Red,
                        HighlightText = ConsoleColor.White
                    }
                },
                {
                LogEventLevel.Fatal,
                    new LogEntryPalette
                    {
                        Base = ConsoleColor.DarkRed,
                        BaseText = ConsoleColor.White,
                        Highlight = ConsoleColor.Red,
                        HighlightText = ConsoleColor.White
                    }
                }
            };
    }
}
