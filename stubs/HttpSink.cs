// Replaces Serilog.Sinks.Http, which is not served: posts the events to requestUri as a JSON array,
// through Serilog's own batching. Only a null queueLimitBytes (no queue limit) is called.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.Http
{
    public static class HttpSinkExtensions
    {
        public static LoggerConfiguration Http(
            this LoggerSinkConfiguration sinkConfiguration,
            string requestUri,
            long? queueLimitBytes,
            int logEventsInBatchLimit)
        {
            // queueLimitBytes is ignored and the queue is always unbounded, whereas
            // Serilog.Sinks.Http caps its buffer at that many bytes.
            return sinkConfiguration.Sink(
                new HttpSink(requestUri),
                new BatchingOptions { BatchSizeLimit = logEventsInBatchLimit, QueueLimit = null });
        }
    }

    public class HttpSink : IBatchedLogEventSink
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly JsonFormatter _formatter = new JsonFormatter(closingDelimiter: "", renderMessage: true);
        private readonly string _requestUri;

        public HttpSink(string requestUri)
        {
            _requestUri = requestUri;
        }

        public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
        {
            var json = "[" + string.Join(",", batch.Select(Format)) + "]";
            var response = await Client.PostAsync(_requestUri, new StringContent(json, Encoding.UTF8, "application/json"));
            response.EnsureSuccessStatusCode();
        }

        public Task OnEmptyBatchAsync()
        {
            return Task.CompletedTask;
        }

        private string Format(LogEvent logEvent)
        {
            var writer = new StringWriter();
            _formatter.Format(logEvent, writer);
            return writer.ToString();
        }
    }
}
