// Stand-in for the activation server that the activation wizard asks. Like any licence server's
// stand-in it never accepts: every request is answered with a refusal and its reason.
// Start: ActivationServer.exe PORT
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs.Activation
{
	public class ActivationServer
	{
		private readonly HttpListener listener = new HttpListener();

		public ActivationServer(int port)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop() { listener.Close(); }

		private void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					byte[] body = Encoding.UTF8.GetBytes("REFUSED The serial number is not valid for this product.\r\n");
					context.Response.ContentType = "text/plain";
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}
			catch (HttpListenerException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }
		}

		public static void Main(string[] args)
		{
			new ActivationServer(int.Parse(args[0])).Start();
			Console.WriteLine("Activation server stand-in listening on 127.0.0.1:" + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
