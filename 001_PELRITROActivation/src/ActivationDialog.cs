/*
 * Activates the installation: a serial number typed by the user goes as a query string to the URL
 * in the main registry key's activationurl value, and only an answer whose first line starts with
 * "OK " counts as success. On success the serial and the rest of that line are stored through
 * Encryption.Encrypt and ActivatorConfig.SetValue, and a marker value is set to "True". Each
 * failure (empty input, a WebException, a refused answer) only writes messageLabel and returns, so
 * the user can try again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using PELRITRO.Activation.Config;

namespace PELRITRO.Activation
{
	/// <summary>
	/// The activation wizard: its start page asks for the serial number and activates it with the
	/// activation server (the main key's activationurl).
	/// </summary>
	public class ActivationDialog : Form
	{
		public enum ActivationStartPage
		{
			Start
		}

		private TextBox serialTextBox;
		private Label messageLabel;
		private Button activateButton;
		private Button closeButton;

		/// <param name="isStandalone">True when the wizard runs as its own program; it then shows in the taskbar.</param>
		public ActivationDialog(ActivationStartPage startPage, bool isStandalone)
		{
			Text = "Electric Shoebox Activation Wizard";
			ShowInTaskbar = isStandalone;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			ClientSize = new Size(440, 200);

			Label prompt = new Label();
			prompt.Text = "Enter the serial number of your copy of Electric Shoebox and click Activate.";
			prompt.SetBounds(15, 15, 410, 35);
			serialTextBox = new TextBox();
			serialTextBox.Name = "serialTextBox";
			serialTextBox.SetBounds(15, 55, 410, 20);
			messageLabel = new Label();
			messageLabel.Name = "messageLabel";
			messageLabel.SetBounds(15, 85, 410, 60);
			activateButton = new Button();
			activateButton.Name = "activateButton";
			activateButton.Text = "Activate";
			activateButton.SetBounds(250, 160, 80, 25);
			activateButton.Click += new EventHandler(activateButton_Click);
			closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.SetBounds(345, 160, 80, 25);
			closeButton.Click += new EventHandler(closeButton_Click);
			// Pressing Enter in the serial box clicks Activate.
			AcceptButton = activateButton;
			Controls.AddRange(new Control[] { prompt, serialTextBox, messageLabel, activateButton, closeButton });
		}

		private void activateButton_Click(object sender, EventArgs e)
		{
			// Trimming first makes input of only spaces count as empty.
			string serialNumber = serialTextBox.Text.Trim();
			if (serialNumber == string.Empty)
			{
				messageLabel.Text = "Please enter your serial number.";
				return;
			}
			string answer;
			try
			{
				// EscapeDataString keeps characters such as spaces or '&' from breaking the query,
				// e.g. "AB 12" is sent as "AB%2012". GetValue throws InvalidOperationException
				// when the value is missing, and only WebException is handled below.
				string url = ActivatorConfig.GetValue(ActivatorConfig.ROOT_REGISTRY_KEY, "activationurl") + "?serialnumber=" + Uri.EscapeDataString(serialNumber);
				using (WebClient client = new WebClient())
					answer = new StringReader(client.DownloadString(url)).ReadLine() ?? string.Empty;
			}
			catch (WebException ex)
			{
				messageLabel.Text = "The activation server could not be reached: " + ex.Message;
				return;
			}
			// An empty reply makes ReadLine return null, so answer is "" and lands here as
			// refused.
			if (!answer.StartsWith("OK "))
			{
				messageLabel.Text = "Activation was refused: " + answer;
				return;
			}
			ActivatorConfig.SetValue("serialnumber", PELRITRO.Activation.Encryption.Encryption.Encrypt(serialNumber));
			// Substring(3) drops the "OK " prefix, e.g. "OK abc-123 " stores the encryption of
			// "abc-123".
			ActivatorConfig.SetValue("activationcode", PELRITRO.Activation.Encryption.Encryption.Encrypt(answer.Substring(3).Trim()));
			ActivatorConfig.SetValue(PELRITRO.Updater.Updater.ENCRYPTED_MARKER, "True");
			messageLabel.Text = "Electric Shoebox is activated. Thank you.";
			// Activate stays disabled after success so the values are not written twice; Close
			// still works.
			activateButton.Enabled = false;
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
