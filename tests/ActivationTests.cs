/*
 * Tests the activation dialog end to end: each test opens an Installation whose activationport
 * setting names a local port, types a serial number into the dialog, clicks activate, and then
 * checks the message shown and the registry values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using PELRITRO.Activation;
using Stubs.Activation;
using Xunit;

namespace Tests
{
	public class ActivationTests
	{
		static string Activate(string serialNumber, int port)
		{
			using (ActivationDialog dialog = new ActivationDialog(ActivationDialog.ActivationStartPage.Start, true))
			{
				dialog.Show();
				Installation.Find<TextBox>(dialog, "serialTextBox").Text = serialNumber;
				Installation.Find<Button>(dialog, "activateButton").PerformClick();
				// Every case here expects the dialog to stay open, so its result is read from the
				// message label.
				Assert.True(dialog.Visible);
				return Installation.Find<Label>(dialog, "messageLabel").Text;
			}
		}

		static object Stored(string name)
		{
			// A value that was never written reads as null.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Stubs.Installer.Installer.MainKey))
				return key.GetValue(name);
		}

		[Fact]
		public void ServerRefusalIsShownAndNothingStored()
		{
			int port = Installation.FreePort();
			ActivationServer server = new ActivationServer(port);
			server.Start();
			using (new Installation(new Dictionary<string, string> { { "activationport", port.ToString() } }))
			{
				// The try block makes sure the server is stopped even when an assertion fails.
				try
				{
					Assert.Contains("not valid", Activate("1234-5678", port));
					Assert.Null(Stored("serialnumber"));
					Assert.Null(Stored("activationcode"));
				}
				finally { server.Stop(); }
			}
		}

		[Fact]
		public void EmptySerialNumberIsRefusedWithoutAsking()
		{
			// No server listens on the port: a request would be reported as unreachable.
			using (new Installation(new Dictionary<string, string> { { "activationport", Installation.FreePort().ToString() } }))
			{
				// Whitespace alone counts as an empty serial number.
				Assert.Equal("Please enter your serial number.", Activate("  ", 0));
				Assert.Contains("could not be reached", Activate("1234", 0));
			}
		}
	}
}
