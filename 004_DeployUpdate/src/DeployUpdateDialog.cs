/*
 * When the form loads, copies every file under the update folder, subfolders included, into the
 * "app" folder of the installation directory read from the registry, keeping relative paths and
 * overwriting existing files. Each copied relative path is added to the list. An IOException stops
 * the copy at that file and shows its message; files copied before it stay in place.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PELRITRO.Activation.Config;

namespace PELRITRO.Updater
{
	/// <summary>
	/// The deploy wizard: copies the update it was started from (the folder DeployUpdate.exe runs
	/// in) into the installation's app folder, listing what it copied.
	/// </summary>
	public class DeployUpdateDialog : Form
	{
		private string updateFolder;
		private ListBox copiedList;
		private Label messageLabel;
		private Button finishButton;

		/// <summary>
		/// By default the update folder is the one the running program started from, so its own
		/// files are among those copied.
		/// </summary>
		public DeployUpdateDialog() : this(Application.StartupPath)
		{
		}

		public DeployUpdateDialog(string updateFolder)
		{
			this.updateFolder = updateFolder;
			Text = "Electric Shoebox Update Wizard";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			ClientSize = new Size(440, 260);
			copiedList = new ListBox();
			copiedList.Name = "copiedList";
			copiedList.SetBounds(15, 15, 410, 160);
			messageLabel = new Label();
			messageLabel.Name = "messageLabel";
			messageLabel.SetBounds(15, 185, 410, 35);
			finishButton = new Button();
			finishButton.Text = "Finish";
			finishButton.SetBounds(345, 225, 80, 25);
			finishButton.Click += new EventHandler(finishButton_Click);
			Controls.AddRange(new Control[] { copiedList, messageLabel, finishButton });
			Load += new EventHandler(DeployUpdateDialog_Load);
		}

		private void DeployUpdateDialog_Load(object sender, EventArgs e)
		{
			// GetInstallationDirectory ends with a separator, so "app" is appended directly as a
			// subfolder name.
			string app = ActivatorConfig.GetInstallationDirectory() + "app";
			try
			{
				foreach (string file in Directory.GetFiles(updateFolder, "*", SearchOption.AllDirectories))
				{
					string name = file.Substring(updateFolder.TrimEnd(Path.DirectorySeparatorChar).Length + 1);
					string target = Path.Combine(app, name);
					// Creates any subfolder the relative path needs before copying.
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.Copy(file, target, true);
					copiedList.Items.Add(name);
				}
				messageLabel.Text = "The update is installed. Click Finish to close the wizard.";
			}
			catch (IOException ex)
			{
				messageLabel.Text = "The update could not be installed: " + ex.Message;
			}
		}

		private void finishButton_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
