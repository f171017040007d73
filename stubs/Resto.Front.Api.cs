// Stand-in for iikoFront's plug-in API (Resto.Front.Api), which no registry serves:
// only the members this plug-in calls. The host sets PluginContext before it creates the plug-in.
using System;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Error(string message);
        void Error(string message, Exception exception);
        void Info(string message);
        void Warn(string message);
    }

    public interface IOperationService
    {
        ITerminal GetHostTerminal();
        IRestaurant GetHostRestaurant();
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        /// <summary>
        /// This stub drops moduleId; iikoFront reads the id to decide whether the licence lets the
        /// plug-in load.
        /// </summary>
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Common
{
    public interface IEntity
    {
        Guid Id { get; }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public interface ITerminal : IEntity
    {
        string Name { get; }
    }

    public interface IRestaurant
    {
        string Name { get; }
        string DepartmentCode { get; }
    }
}
