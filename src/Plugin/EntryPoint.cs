/*
 * Plugin entry point that the host loads. The constructor sets up logging and the SailPlay
 * context, then ViewSession, then starts the plugin, which fills the shared subscription stack.
 * Any exception is logged to the host log and the object is still created. Whatever subscriptions
 * were registered before the failure are then released by Dispose.
 */
using System;
using System.Collections.Generic;
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed partial class EntryPoint : IFrontPlugin, IDisposable
    {
        /// <summary>
        /// Filled by SailPlayPlugin.Plugin.Run and emptied in reverse order by Dispose.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            try
            {
                InitializeComponents();
                ViewSession.Initialize();
                SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            // Runs first so the steps after it can already log through Serilog.
            InitializeLogger();
            SailPlayPlugin.PluginContext.Initialize();
        }
    }
}
