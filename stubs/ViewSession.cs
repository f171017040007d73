// Stand-in for Awesome.Iiko.ViewSession, which hosts the plug-in's windows and is not served:
// with no window framework here, there is nothing to start or shut down.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
