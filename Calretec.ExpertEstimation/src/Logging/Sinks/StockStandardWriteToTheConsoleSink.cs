/*
 * Writes each event's rendered message text, without timestamp or level, to the console. Events
 * below a level fixed at construction are skipped. Error and Fatal go to standard error, lower
 * levels to standard output.
 */
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;
using System;

namespace Calretec.ExpertEstimation.Logging.Sinks
{
    public class StockStandardWriteToTheConsoleSink : ILogEventSink
    {
        private readonly LogEventLevel _restrictedToMinimumLevel;

        public StockStandardWriteToTheConsoleSink(LogEventLevel restrictedToMinimumLevel)
        {
            _restrictedToMinimumLevel = restrictedToMinimumLevel;
        }

        public void Emit(LogEvent logEvent)
        {
            // Levels compare by their enum order, from Verbose lowest to Fatal highest. With a
            // minimum of Information, a Debug event returns here.
            if ((int) logEvent.Level < (int) _restrictedToMinimumLevel)
                return;

            if (logEvent.Level >= LogEventLevel.Error)
                Console.Error.Write(logEvent.RenderMessage());
            else
                Console.WriteLine(logEvent.RenderMessage());
        }
    }
}
