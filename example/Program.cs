// Does iikoFront's part and no more: it sets the host's log and operations, creates the plug-in,
// waits for Enter and disposes it. iikoFront loads a plug-in only when its licence module
// (PluginLicenseModuleId 21016318) is granted: this example begins behind that check,
// as if it had passed, and grants or fakes nothing.
using System;
using Example;
using Plugin;
using Resto.Front.Api;

// Both are set before the plug-in is created, as the host does.
PluginContext.Log = new HostLog();
PluginContext.Operations = new HostOperations(args);
var plugin = new EntryPoint();
// Enter or end of input unloads it.
Console.ReadLine();
plugin.Dispose();
