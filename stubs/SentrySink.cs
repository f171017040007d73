// Replaces Sentry.Serilog, which is not served: hands Serilog events on to the Sentry SDK,
// as events from MinimumEventLevel up and as breadcrumbs from MinimumBreadcrumbLevel up.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        public LogEventLevel MinimumEventLevel { get; set; }
    }

    public class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                // Only the message, exception and level are sent here; Sentry.Serilog also
                // attaches the event's properties.
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = (SentryLevel)((int)logEvent.Level - 1)
                });
            }
            else if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                // The breadcrumb carries only the text here; Sentry.Serilog also sets its level
                // and category.
                SentrySdk.AddBreadcrumb(message);
            }
        }

        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(
            this LoggerSinkConfiguration sinkConfiguration,
            Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return sinkConfiguration.Sink(new SentrySink(options));
        }
    }
}
