// Stand-in for WIA, the Windows Image Acquisition automation library (the camera is a device).
// There is one connected camera when the environment variable WIA_CAMERA_FOLDER names a folder:
// its pictures are that folder's image files. When it is not set, no device is connected.
// Only the members that the main program calls are here.
using System;
using System.Collections;
using System.IO;

namespace WIA
{
	public enum WiaDeviceType
	{
		UnspecifiedDeviceType = 0,
		ScannerDeviceType = 1,
		CameraDeviceType = 2,
		VideoDeviceType = 3
	}

	public class DeviceManager
	{
		public IEnumerable DeviceInfos
		{
			get
			{
				ArrayList infos = new ArrayList();
				string folder = Environment.GetEnvironmentVariable("WIA_CAMERA_FOLDER");
				if (!string.IsNullOrEmpty(folder))
					infos.Add(new DeviceInfo(folder));
				return infos;
			}
		}
	}

	public class DeviceInfo
	{
		private readonly string folder;

		internal DeviceInfo(string folder)
		{
			this.folder = folder;
		}

		public WiaDeviceType Type
		{
			get { return WiaDeviceType.CameraDeviceType; }
		}

		public Device Connect()
		{
			if (!Directory.Exists(folder))
				throw new IOException("The camera is not connected.");
			return new Device(folder);
		}
	}

	public class Device
	{
		private readonly string folder;

		internal Device(string folder)
		{
			this.folder = folder;
		}

		public IEnumerable Items
		{
			get
			{
				ArrayList items = new ArrayList();
				foreach (string file in Directory.GetFiles(folder))
				{
					string extension = Path.GetExtension(file).ToLower();
					if (extension == ".jpg" || extension == ".jpeg" || extension == ".png" || extension == ".bmp" || extension == ".gif" || extension == ".tif")
						items.Add(new Item(file));
				}
				return items;
			}
		}
	}

	public class Item
	{
		private readonly string file;

		internal Item(string file)
		{
			this.file = file;
		}

		public string ItemID
		{
			get { return @"0000\Root\" + Path.GetFileNameWithoutExtension(file); }
		}

		public object Transfer()
		{
			return new ImageFile(File.ReadAllBytes(file), Path.GetExtension(file).Substring(1).ToLower());
		}
	}

	public class ImageFile
	{
		private readonly byte[] data;
		private readonly string extension;

		internal ImageFile(byte[] data, string extension)
		{
			this.data = data;
			this.extension = extension;
		}

		public string FileExtension
		{
			get { return extension; }
		}

		public void SaveFile(string fileName)
		{
			if (File.Exists(fileName))
				throw new IOException("The file exists: " + fileName);
			File.WriteAllBytes(fileName, data);
		}
	}
}
