using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace PELRITRO.Activation.SingleInstance
{
	/// <summary>
	/// Holds the named Mutex that lets only one copy of a program run at a time.
	/// </summary>
	public class SingleProgramInstance : IDisposable
	{
		private const int SW_RESTORE = 9;
		private Mutex mutex;
		private bool owned;

		public SingleProgramInstance(string name)
		{
			mutex = new Mutex(true, name, out owned);
		}

		/// <summary>
		/// True when this process got the Mutex, that is no other copy runs.
		/// </summary>
		public bool IsSingleInstance
		{
			get { return owned; }
		}

		/// <summary>
		/// Brings the main window of the running copy of this program forward.
		/// </summary>
		public void RaiseOtherProcess()
		{
			Process current = Process.GetCurrentProcess();
			foreach (Process other in Process.GetProcessesByName(current.ProcessName))
			{
				IntPtr window = other.MainWindowHandle;
				if (other.Id == current.Id || window == IntPtr.Zero)
					continue;
				if (IsIconic(window))
					ShowWindowAsync(window, SW_RESTORE);
				SetForegroundWindow(window);
				return;
			}
		}

		public void Dispose()
		{
			if (mutex == null)
				return;
			if (owned)
				mutex.ReleaseMutex();
			mutex.Close();
			mutex = null;
		}

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		private static extern bool IsIconic(IntPtr hWnd);
	}
}
