/*
 * Tests DownloadUpdateDialog, which reads the newest version from an update server and downloads
 * and unpacks its zip, and DeployUpdateDialog, which copies an unpacked update into the app
 * folder. Each instance takes a free port and builds an installation whose updateport setting is
 * that port. Serve writes version.txt and starts python3's http.server in the served folder on
 * that port, then waits until the port accepts connections. Check shows a dialog and returns its
 * message label. Dispose kills the server if one was started and deletes the installation and the
 * served folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using PELRITRO.Updater;
using Xunit;

namespace Tests
{
	public class UpdateTests : IDisposable
	{
		readonly string served = Path.Combine(Path.GetTempPath(), "pelritro-updates-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Chosen before the installation is built so the updateport setting can name it.
		/// </summary>
		readonly int port = Installation.FreePort();
		readonly Installation installation;
		Process server;

		public UpdateTests()
		{
			Directory.CreateDirectory(served);
			installation = new Installation(new Dictionary<string, string> { { "updateport", port.ToString() } });
		}

		public void Dispose()
		{
			// The server field is set only by Serve, so tests that never call it have nothing to
			// kill.
			if (server != null)
				server.Kill();
			installation.Dispose();
			Directory.Delete(served, true);
		}

		// The update server of the README: a plain static file server.
		void Serve(string version)
		{
			File.WriteAllText(Path.Combine(served, "version.txt"), version + "\n");
			// http.server serves its working directory, so files written to served are reachable
			// at the server's root on the loopback address only.
			server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port) { WorkingDirectory = served, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			// Polls up to 100 times with 100 ms pauses (about 10 s) and returns on the first
			// successful connection; if none succeeds it falls through and the test's own
			// assertions fail.
			for (int i = 0; i < 100; i++)
			{
				try { new TcpClient("127.0.0.1", port).Close(); return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
		}

		static string Check(Form dialog)
		{
			// The label is read right after Show returns, so the dialog must have set it by then.
			dialog.Show();
			return Installation.Find<Label>(dialog, "messageLabel").Text;
		}

		[Fact]
		public void SaysUpToDateWhenTheServerHasNoNewerVersion()
		{
			Serve("1.0.0.0");
			using (DownloadUpdateDialog dialog = new DownloadUpdateDialog())
			{
				Assert.Contains("up to date", Check(dialog));
				// With no newer version there is nothing to download, so the button stays
				// disabled.
				Assert.False(Installation.Find<Button>(dialog, "downloadButton").Enabled);
			}
		}

		[Fact]
		public void DownloadsUnpacksAndHandsOnToDeployUpdate()
		{
			// The update's DeployUpdate.exe only leaves a mark beside itself when it is started.
			string build = Path.Combine(served, "build");
			Directory.CreateDirectory(build);
			// CodeDom compiles a tiny DeployUpdate.exe whose Main writes an empty "started" file
			// in its own folder.
			CompilerParameters options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(build, "DeployUpdate.exe") };
			CompilerResults compiled = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
				"class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started\", \"\"); } }");
			Assert.Empty(compiled.Errors);
			File.WriteAllText(Path.Combine(build, "readme.txt"), "2.0");
			// The zip holds the folder's contents at its top level and is served under the
			// version's name, next to version.txt.
			ZipFile.CreateFromDirectory(build, Path.Combine(served, "2.0.0.0.zip"));
			Serve("2.0.0.0");
			// Where the update is expected to be unpacked: updater/<version> under Main.
			string folder = Path.Combine(installation.Main, "updater", "2.0.0.0");
			using (DownloadUpdateDialog dialog = new DownloadUpdateDialog())
			{
				Assert.Contains("2.0.0.0", Check(dialog));
				Installation.Find<Button>(dialog, "downloadButton").PerformClick();
				// After the download click the dialog hides itself.
				Assert.False(dialog.Visible);
			}
			Assert.Equal("2.0", File.ReadAllText(Path.Combine(folder, "readme.txt")));
			// DeployUpdate.exe runs as a separate process, so its mark is polled for up to about
			// 10 s.
			for (int i = 0; i < 100 && !File.Exists(Path.Combine(folder, "started")); i++)
				Thread.Sleep(100);
			Assert.True(File.Exists(Path.Combine(folder, "started")));
		}

		[Fact]
		public void ReportsAnUnreachableServer()
		{
			// Serve is not called, so nothing listens on the port and the check fails to connect.
			using (DownloadUpdateDialog dialog = new DownloadUpdateDialog())
				Assert.Contains("could not be reached", Check(dialog));
		}

		[Fact]
		public void DeployCopiesItsFolderIntoApp()
		{
			string folder = Path.Combine(installation.Main, "updater", "2.0.0.0");
			// Lays out an unpacked update with a file at the top and one in a subfolder.
			Directory.CreateDirectory(Path.Combine(folder, "web"));
			File.WriteAllText(Path.Combine(folder, "Program.exe"), "new");
			File.WriteAllText(Path.Combine(folder, "web", "page.aspx"), "page");
			string app = Path.Combine(installation.Main, "app");
			// Written without creating the folder, so the installation must already provide app.
			File.WriteAllText(Path.Combine(app, "Program.exe"), "old");
			using (DeployUpdateDialog dialog = new DeployUpdateDialog(folder))
			{
				Assert.Contains("installed", Check(dialog));
				// One list item for each of the two files copied.
				Assert.Equal(2, Installation.Find<ListBox>(dialog, "copiedList").Items.Count);
			}
			// The existing file in app is overwritten by the update's copy.
			Assert.Equal("new", File.ReadAllText(Path.Combine(app, "Program.exe")));
			Assert.Equal("page", File.ReadAllText(Path.Combine(app, "web", "page.aspx")));
		}
	}
}
