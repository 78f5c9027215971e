/*
 * Checks for and installs a newer version. On load it reads updateurl from the registry, takes the
 * first line of version.txt as the newest version and enables Download only when that version is
 * greater than MainAppConfig.AppVersion. Download fetches that version's zip into
 * MainAppConfig.UpdaterFolderBase, extracts it to a folder named after the version, deletes the
 * zip, starts the extracted DeployUpdate.exe and closes. updateUrl and newVersion are set by Load
 * and read by the click, which is reachable only after Load has enabled the button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using PELRITRO.Activation.Config;

namespace PELRITRO.Updater
{
	/// <summary>
	/// The update download wizard: asks the update server (the main key's updateurl) for the newest
	/// version in version.txt and, when it is newer than this one, downloads and unpacks
	/// &lt;version&gt;.zip into the updater folder and hands on to its DeployUpdate.exe.
	/// </summary>
	public class DownloadUpdateDialog : Form
	{
		private Label messageLabel;
		private Button downloadButton;
		private Button closeButton;
		private string updateUrl;
		private string newVersion;

		public DownloadUpdateDialog()
		{
			Text = "Electric Shoebox Update Wizard";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			ClientSize = new Size(440, 160);
			messageLabel = new Label();
			messageLabel.Name = "messageLabel";
			messageLabel.SetBounds(15, 15, 410, 90);
			downloadButton = new Button();
			downloadButton.Name = "downloadButton";
			downloadButton.Text = "Download";
			downloadButton.Enabled = false;
			downloadButton.SetBounds(250, 120, 80, 25);
			downloadButton.Click += new EventHandler(downloadButton_Click);
			closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.SetBounds(345, 120, 80, 25);
			closeButton.Click += new EventHandler(closeButton_Click);
			Controls.AddRange(new Control[] { messageLabel, downloadButton, closeButton });
			Load += new EventHandler(DownloadUpdateDialog_Load);
		}

		private void DownloadUpdateDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// A trailing slash is removed so the "/" added before each file name is not
				// doubled.
				updateUrl = ActivatorConfig.GetValue(ActivatorConfig.ROOT_REGISTRY_KEY, "updateurl").ToString().TrimEnd('/');
				using (WebClient client = new WebClient())
					newVersion = new StringReader(client.DownloadString(updateUrl + "/version.txt")).ReadLine().Trim();
				// Version compares numerically part by part, so "1.10" is newer than "1.9", which
				// a string comparison would get wrong.
				if (new Version(newVersion) <= new Version(MainAppConfig.AppVersion))
				{
					messageLabel.Text = "Electric Shoebox is up to date (version " + MainAppConfig.AppVersion + ").";
					return;
				}
				messageLabel.Text = "Version " + newVersion + " of Electric Shoebox is available (you have " + MainAppConfig.AppVersion + ").\nClick Download to download and install it.";
				downloadButton.Enabled = true;
			}
			catch (WebException ex)
			{
				messageLabel.Text = "The update server could not be reached: " + ex.Message;
			}
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			// The version string names the folder, e.g. "2.1" gives UpdaterFolderBase\2.1, with
			// the zip saved next to it as 2.1.zip.
			string folder = Path.Combine(MainAppConfig.UpdaterFolderBase, newVersion);
			string zip = folder + ".zip";
			try
			{
				Directory.CreateDirectory(MainAppConfig.UpdaterFolderBase);
				using (WebClient client = new WebClient())
					client.DownloadFile(updateUrl + "/" + newVersion + ".zip", zip);
				// ExtractToDirectory fails on files that already exist, so any earlier extraction
				// of this version is removed first.
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
				ZipFile.ExtractToDirectory(zip, folder);
				File.Delete(zip);
			}
			catch (WebException ex)
			{
				messageLabel.Text = "The update could not be downloaded: " + ex.Message;
				return;
			}
			ProcessStartInfo deploy = new ProcessStartInfo(Path.Combine(folder, "DeployUpdate.exe"));
			deploy.WorkingDirectory = folder;
			// With UseShellExecute false the exe is started directly, in the folder it was
			// extracted to.
			deploy.UseShellExecute = false;
			Process.Start(deploy);
			// The wizard closes while DeployUpdate.exe carries on in its own process.
			Close();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
