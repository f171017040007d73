/*
 * Builds the global Serilog logger used by the plugin. Every event gets the project, source and
 * release constants as properties. Events then go to three places: an HTTP log endpoint, Sentry
 * and IikoSink, which forwards them to the host log. The Sentry options also get tags describing
 * the host terminal and restaurant, so the host API must be usable when this runs.
 */
using System;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Organization;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.Http;

namespace Plugin
{
    public sealed partial class EntryPoint
    {
        private static void InitializeLogger()
        {
            // Replaces the static logger, so every Log call made after this reaches all three
            // sinks.
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(
                    requestUri: Consts.ElkUrl,
                    queueLimitBytes: null,
                    logEventsInBatchLimit: 1000)
                .WriteTo.Sentry(
                    o =>
                    {
                        o.Dsn = Consts.SentryDsn;
                        o.SendDefaultPii = true;
                        // Enhanced mode gives richer stack traces on the exceptions sent to
                        // Sentry.
                        o.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                        o.MaxBreadcrumbs = 100;
                        o.Environment = Consts.ReleaseType;
                        o.Release = Consts.ReleaseVersion;
                        // Information and Warning entries are kept as breadcrumbs, up to 100 of
                        // them. Only Warning and higher levels become Sentry events, and those
                        // events carry the breadcrumbs.
                        o.MinimumBreadcrumbLevel = LogEventLevel.Information;
                        o.MinimumEventLevel = LogEventLevel.Warning;

                        // These repeat the enrichment properties as Sentry tags. DefaultTags.Add
                        // throws if a key is already present, so every key has to be unique.
                        o.DefaultTags.Add("ProjectName", Consts.ProjectName);
                        o.DefaultTags.Add("SourceName", Consts.SourceName);
                        o.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                        o.DefaultTags.Add("ReleaseType", Consts.ReleaseType);

                        // Runs inside the configure callback. Any exception from the host API
                        // calls is therefore thrown out of InitializeLogger.
                        AddIikoTags(o);
                    }
                )
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Reads the host terminal and restaurant from the host API and adds their identifying
        /// fields as default Sentry tags.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions options)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            // The terminal id is converted to a string because tag values are strings.
            options.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            options.DefaultTags.Add("RestaurantName", restaurant.Name);
            options.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }
    }
}
