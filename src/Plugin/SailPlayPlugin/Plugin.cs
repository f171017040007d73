/*
 * Writes the SailPlay start and stop lines through PluginContext.Log, which stays null until
 * PluginContext.Initialize has run.
 */
using System;
using System.Collections.Generic;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            // The :l format writes the strings without quotes, so the line reads plainly, for
            // example "iiko-sailplay dev 0.13.17".
            PluginContext.Log.Information(
                "SailPlay plugin started: {ProjectName:l} {ReleaseType:l} {ReleaseVersion:l}",
                projectName,
                releaseType,
                releaseVersion);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("SailPlay plugin stopped.");
        }
    }
}
