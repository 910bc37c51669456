// Stand-in for Serilog.Sinks.EventLog's sink. The Windows event log is a host facility that is not
// here, so each event is rendered with the output template and written to standard error, prefixed
// with the event source name.
using System;
using System.IO;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;

namespace Serilog.Sinks.EventLog
{
    public sealed class EventLogSink : ILogEventSink
    {
        private readonly string _source;
        private readonly ITextFormatter _formatter;
        private readonly TextWriter _writer;
        private readonly object _sync = new object();

        public EventLogSink(string source, ITextFormatter formatter, TextWriter writer)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _formatter = formatter ?? throw new ArgumentNullException(nameof(formatter));
            _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent == null)
            {
                throw new ArgumentNullException(nameof(logEvent));
            }

            var text = new StringWriter();
            _formatter.Format(logEvent, text);

            lock (_sync)
            {
                _writer.Write("[EventLog:" + _source + "] " + text);
                _writer.Flush();
            }
        }
    }
}
