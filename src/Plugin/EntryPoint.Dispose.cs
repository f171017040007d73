/*
 * Shuts the plugin down in stages. It stops the SailPlay plugin, then releases the subscriptions
 * collected during startup, then shuts down ViewSession, and finally flushes Serilog. Each stage
 * has its own try/catch, so a failure is logged to the host log and the later stages still run.
 * InvalidComObjectException is ignored without logging.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Serilog;

namespace Plugin
{
    public sealed partial class EntryPoint
    {
        public void Dispose()
        {
            try
            {
                SailPlayPlugin.Plugin.Stop();
            }
            catch (InvalidComObjectException)
            {
                //По какой-то причине подписки на компоненты GUI (окна) плагина не высвобождаются.
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // The stack hands subscriptions back newest first, the reverse of the order they were
            // registered in. Pop runs before Dispose, so an item that throws is still removed and
            // the loop still ends.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException)
                {
                    //По какой-то причине подписки на компоненты GUI (окна) плагина не высвобождаются.
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Sends any events still buffered in the HTTP and Sentry sinks. After this, Log.Logger
            // no longer reaches those sinks, so the last message goes to the host log directly.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
