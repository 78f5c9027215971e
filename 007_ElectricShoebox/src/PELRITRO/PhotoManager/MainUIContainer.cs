/*
 * Lists the pictures in the user's My Pictures folder, creating the folder first if needed. When
 * started for a WIA scan, it first copies the pictures from the first connected camera into that
 * folder, and the status line keeps that result instead of the picture count. Showing the window
 * closes the splash screen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PELRITRO.Util.Forms;
using WIA;

namespace PELRITRO.PhotoManager
{
	/// <summary>
	/// The main window: lists the pictures in the user's picture folder. Started with -wia (by a
	/// connected camera) it first acquires the camera's pictures into that folder.
	/// </summary>
	public class MainUIContainer : Form
	{
		/// <summary>
		/// Extensions are compared after lower-casing, so ".JPG" counts as well.
		/// </summary>
		private static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif" };
		private bool isWiaScan;
		private ListBox pictureList;
		private Label statusLabel;

		public MainUIContainer(bool isWiaScan)
		{
			this.isWiaScan = isWiaScan;
			Text = "Electric Shoebox";
			ClientSize = new Size(600, 400);
			pictureList = new ListBox();
			pictureList.Name = "pictureList";
			pictureList.Dock = DockStyle.Fill;
			statusLabel = new Label();
			statusLabel.Name = "statusLabel";
			statusLabel.Dock = DockStyle.Bottom;
			Controls.Add(pictureList);
			Controls.Add(statusLabel);
			Load += new EventHandler(MainUIContainer_Load);
			Shown += new EventHandler(MainUIContainer_Shown);
		}

		private static string PictureFolder
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures); }
		}

		private void MainUIContainer_Load(object sender, EventArgs e)
		{
			Directory.CreateDirectory(PictureFolder);
			if (isWiaScan)
				statusLabel.Text = AcquirePictures();
			// Only files directly in the folder are listed; subfolders are not searched.
			foreach (string file in Directory.GetFiles(PictureFolder))
			{
				if (Array.IndexOf(PictureExtensions, Path.GetExtension(file).ToLower()) >= 0)
					pictureList.Items.Add(Path.GetFileName(file));
			}
			// The label is still empty only when no acquisition ran, so a scan's message is kept
			// instead of the count.
			if (statusLabel.Text == string.Empty)
				statusLabel.Text = pictureList.Items.Count + " pictures in " + PictureFolder;
		}

		private void MainUIContainer_Shown(object sender, EventArgs e)
		{
			// Shown fires after the window is first displayed; Splasher.Close does nothing when no
			// splash was started.
			Splasher.Close();
		}

		/// <summary>
		/// Transfers every picture of the connected camera into the picture folder.
		/// </summary>
		private string AcquirePictures()
		{
			DeviceManager manager = new DeviceManager();
			// Only the first device of camera type is used; the method returns after handling it.
			foreach (DeviceInfo info in manager.DeviceInfos)
			{
				if (info.Type != WiaDeviceType.CameraDeviceType)
					continue;
				Device camera = info.Connect();
				int count = 0;
				foreach (Item item in camera.Items)
				{
					ImageFile image = (ImageFile)item.Transfer();
					// The part of the item ID after the last backslash, plus the image's own
					// extension, becomes the file name.
					string name = item.ItemID.Substring(item.ItemID.LastIndexOf('\\') + 1);
					string path = Path.Combine(PictureFolder, name + "." + image.FileExtension);
					// A picture whose file already exists is neither overwritten nor counted, so
					// repeating a scan adds only new pictures.
					if (File.Exists(path))
						continue;
					image.SaveFile(path);
					count++;
				}
				return count + " pictures acquired from the camera.";
			}
			return "No camera is connected.";
		}
	}
}
