/*
 * Loads and unloads EntryPoint the way the example host does, capturing the console, and checks
 * what reaches HostLog: SailPlay's start and stop lines, Serilog levels mapped to ERROR, INFO and
 * WARN, and a failed load.
 */
using System;
using System.IO;
using Example;
using Plugin;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Tests
{
    public class EntryPointTests
    {
        private static readonly string[] Host = { "Front 1", "Cafe", "D-01" };
        private static readonly string NewLine = Environment.NewLine;

        /// <summary>
        /// Console.SetOut runs before the plug-in is created, so lines written during load,
        /// whileLoaded and Dispose all land in the returned text.
        /// </summary>
        private static string LoadAndUnload(string[] args, Action whileLoaded)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            PluginContext.Log = new HostLog();
            PluginContext.Operations = new HostOperations(args);
            var plugin = new EntryPoint();
            whileLoaded();
            plugin.Dispose();
            return output.ToString();
        }

        [Fact]
        public void LoadRunsSailPlayAndUnloadStopsIt()
        {
            var output = LoadAndUnload(Host, () => { });

            Assert.Contains("INFO SailPlay plugin started: iiko-sailplay dev 0.13.17" + NewLine, output);
            Assert.DoesNotContain("ERROR", output);
            // On unload, SailPlay's stop line comes before the plug-in's own final stop line, and
            // nothing follows it.
            Assert.EndsWith("INFO SailPlay plugin stopped." + NewLine + "INFO Plugin stopped." + NewLine, output);
        }

        [Fact]
        public void LogEventsReachHostLogByLevel()
        {
            var output = LoadAndUnload(Host, () =>
            {
                // This call passes an exception, so it goes through HostLog's two-argument Error
                // and the exception text appears on the next line.
                Log.Error(new InvalidOperationException("boom"), "Failed");
                Log.Error("Plain error");
                Log.Information("Info");
                Log.Warning("Warning");
            });

            Assert.Contains(
                string.Join(
                    NewLine,
                    "ERROR Failed",
                    "System.InvalidOperationException: boom",
                    "ERROR Plain error",
                    "INFO Info",
                    "WARN Warning",
                    ""),
                output);
        }

        [Fact]
        public void FailedLoadGoesToHostLogAndUnloadStillStops()
        {
            // With no arguments, HostOperations returns a null terminal and a null restaurant, and
            // the load is expected to log a null-reference error first.
            var output = LoadAndUnload(new string[0], () => { });

            Assert.StartsWith("ERROR Object reference not set to an instance of an object.", output);
            Assert.EndsWith("INFO Plugin stopped." + NewLine, output);
        }
    }
}
