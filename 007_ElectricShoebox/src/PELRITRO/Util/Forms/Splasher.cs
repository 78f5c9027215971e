using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PELRITRO.Util.Forms
{
	/// <summary>
	/// Shows a splash window on a thread of its own while the program starts; the main window
	/// closes it once it is shown.
	/// </summary>
	public class Splasher
	{
		private static Form splash;
		private static Thread thread;
		private static ManualResetEvent loaded = new ManualResetEvent(false);

		public static void Show()
		{
			if (thread != null)
				return;
			thread = new Thread(new ThreadStart(Run));
			// A background thread: a copy that ends early is not kept alive by its splash.
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// The window is made, and its text drawn into a picture, while this thread waits:
			// Mono's text drawing is not safe on two threads at once.
			loaded.WaitOne();
		}

		private static void Run()
		{
			Bitmap picture = new Bitmap(360, 120);
			using (Graphics graphics = Graphics.FromImage(picture))
			using (Font font = new Font(FontFamily.GenericSansSerif, 16))
			{
				graphics.Clear(Color.SteelBlue);
				StringFormat centered = new StringFormat();
				centered.Alignment = StringAlignment.Center;
				centered.LineAlignment = StringAlignment.Center;
				graphics.DrawString("Electric Shoebox\nStarting...", font, Brushes.White, new RectangleF(0, 0, 360, 120), centered);
			}
			splash = new Form();
			splash.FormBorderStyle = FormBorderStyle.None;
			splash.StartPosition = FormStartPosition.CenterScreen;
			splash.ShowInTaskbar = false;
			splash.ClientSize = picture.Size;
			splash.BackgroundImage = picture;
			splash.Load += delegate { loaded.Set(); };
			Application.Run(splash);
		}

		public static void Close()
		{
			if (thread == null)
				return;
			loaded.WaitOne();
			splash.Invoke(new MethodInvoker(splash.Close));
			thread = null;
		}
	}
}
