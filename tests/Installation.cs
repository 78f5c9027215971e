/*
 * Gives each test a throwaway installation under a unique temp root, with test runs kept one at a
 * time because tests share the registry, environment variables, Console.Out and the Trace listener
 * list. The constructor lays caller settings over Stubs.Installer.Installer.Defaults() and
 * installs into Root, keeping the returned folder as Main. Dispose closes and removes the Trace
 * listeners added since construction, then deletes Root. The static helpers pick a free loopback
 * port, run a program's Main with its console output captured, and find a named control anywhere
 * in a form's control tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A fresh installation laid out by the installer stand-in in a temp folder.
	/// </summary>
	public class Installation : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens, so each instance has its own folder.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "pelritro-tests-" + Guid.NewGuid().ToString("N"));
		public readonly string Main;
		/// <summary>
		/// Counted at construction so that Dispose removes only the listeners added after it.
		/// </summary>
		readonly int traceListeners = System.Diagnostics.Trace.Listeners.Count;

		public Installation() : this(new Dictionary<string, string>()) { }

		public Installation(Dictionary<string, string> settings)
		{
			// A caller setting replaces the default with the same key; keys it leaves out keep
			// their default.
			Dictionary<string, string> all = Stubs.Installer.Installer.Defaults();
			foreach (KeyValuePair<string, string> setting in settings)
				all[setting.Key] = setting.Value;
			Main = Stubs.Installer.Installer.Install(Root, all);
		}

		public void Dispose()
		{
			// Programs run here add their log's listener; it goes with the installation.
			while (System.Diagnostics.Trace.Listeners.Count > traceListeners)
			{
				// Closing before removing releases the log file, so the Directory.Delete below can
				// remove it; the index stays fixed because each removal shifts later listeners
				// down.
				System.Diagnostics.Trace.Listeners[traceListeners].Close();
				System.Diagnostics.Trace.Listeners.RemoveAt(traceListeners);
			}
			// An IOException is swallowed so that a file still held open cannot fail the test;
			// other exceptions still propagate.
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}

		public static int FreePort()
		{
			// Port 0 lets the system pick a free port; the listener is stopped before returning,
			// so the caller binds the port itself.
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Runs a program's Main as its process would, returning what it printed.
		/// </summary>
		public static string RunMain(string type, params string[] args)
		{
			// The type name is assembly-qualified ("Type, Assembly"); passing true makes GetType
			// throw if it cannot be loaded, and Main is found whether public or not.
			System.Reflection.MethodInfo main = Type.GetType(type, true).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			TextWriter output = Console.Out;
			StringWriter captured = new StringWriter();
			Console.SetOut(captured);
			try
			{
				// The args array goes in as a single argument only when Main declares a parameter;
				// an exception thrown by Main arrives wrapped in a TargetInvocationException.
				main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
			}
			finally
			{
				// Restored in finally, so a throwing Main does not leave later tests writing to
				// the captured writer.
				Console.SetOut(output);
			}
			return captured.ToString();
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants; throws if no control has the name, or if the first match
			// is not a T.
			return (T)parent.Controls.Find(name, true)[0];
		}
	}
}
