/*
 * Tests the picture list of MainUIContainer and its WIA scan, which copies pictures from a camera
 * folder into the user's picture folder. The constructor builds a temp root holding a Pictures
 * folder and a camera folder and points XDG_CONFIG_HOME at the root. Each test decides whether
 * WIA_CAMERA_FOLDER names the camera folder. Open shows the window, reads the status label and the
 * sorted list, then disposes the window. Dispose clears both variables and deletes the root.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELRITRO.PhotoManager;
using Xunit;

namespace Tests
{
	public class MainProgramTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "pelritro-pictures-" + Guid.NewGuid().ToString("N"));
		readonly string pictures, camera;

		public MainProgramTests()
		{
			pictures = Path.Combine(root, "Pictures");
			camera = Path.Combine(root, "camera");
			Directory.CreateDirectory(pictures);
			Directory.CreateDirectory(camera);
			// Mono finds the user's picture folder through the XDG user directories.
			File.WriteAllText(Path.Combine(root, "user-dirs.dirs"), "XDG_PICTURES_DIR=\"" + pictures + "\"\n");
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
			File.WriteAllText(Path.Combine(pictures, "old.jpg"), "old");
			// A file that is not a picture stays in the folder but must not be listed.
			File.WriteAllText(Path.Combine(pictures, "notes.txt"), "not a picture");
			// The upper-case extension is expected back as "IMG_0001.jpg" in the list after
			// acquisition.
			File.WriteAllText(Path.Combine(camera, "IMG_0001.JPG"), "first");
			File.WriteAllText(Path.Combine(camera, "IMG_0002.png"), "second");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Environment.SetEnvironmentVariable("WIA_CAMERA_FOLDER", null);
			Directory.Delete(root, true);
		}

		static string[] Open(bool isWiaScan, out string status)
		{
			using (MainUIContainer window = new MainUIContainer(isWiaScan))
			{
				// The list and the status label are read right after Show, so they must be filled
				// by then.
				window.Show();
				status = Installation.Find<Label>(window, "statusLabel").Text;
				// Sorted so the test does not depend on the order in which the window lists files.
				return Installation.Find<ListBox>(window, "pictureList").Items.Cast<string>().OrderBy(n => n).ToArray();
			}
		}

		[Fact]
		public void ListsThePictureFolder()
		{
			// The camera is reachable but no scan is asked for, so nothing is copied and Pictures
			// still holds its 2 files.
			Environment.SetEnvironmentVariable("WIA_CAMERA_FOLDER", camera);
			string status;
			Assert.Equal(new[] { "old.jpg" }, Open(false, out status));
			Assert.Equal(2, Directory.GetFiles(pictures).Length);
		}

		[Fact]
		public void WiaScanAcquiresTheCamerasPictures()
		{
			Environment.SetEnvironmentVariable("WIA_CAMERA_FOLDER", camera);
			string status;
			// Both camera files are copied, and the list shows them beside the existing picture.
			Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0002.png", "old.jpg" }, Open(true, out status));
			Assert.Equal("second", File.ReadAllText(Path.Combine(pictures, "IMG_0002.png")));
			Assert.Equal("2 pictures acquired from the camera.", status);
			// Pictures acquired before are not taken again.
			Open(true, out status);
			// Acquiring again finds every camera file already present.
			Assert.Equal("0 pictures acquired from the camera.", status);
		}

		[Fact]
		public void WiaScanWithoutACameraSaysSo()
		{
			// WIA_CAMERA_FOLDER is left unset here (Dispose clears it), so no camera is found.
			string status;
			Assert.Equal(new[] { "old.jpg" }, Open(true, out status));
			Assert.Equal("No camera is connected.", status);
		}
	}
}
