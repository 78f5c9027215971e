/*
 * Serves ASP.NET apps over HttpListener. Each Server starts an ASP.NET host in the app's own
 * AppDomain and registers itself in the shared apps table, and the first app on a port starts that
 * port's listener thread. Listen passes each request to the thread pool, where Answer redirects
 * the root, picks an app with Find and calls Process. Process flattens the request into plain
 * arrays that cross into the host's AppDomain, and Host runs them through HttpRuntime with a
 * WorkerRequest that gathers status, headers and body into a serializable Response. Both static
 * tables are guarded by locking listeners.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace PELRITRO.WebServer {
	/// <summary>
	/// Hosts one ASP.NET web app: its pages and files under physicalPath answer at
	/// http://host:port/virtualPath/... All the apps share one listener per port and are told apart
	/// by their virtual path; a request for / is redirected to RootRedirectUrl.
	/// </summary>
	public class Server {
		/// <summary>
		/// Static and shared by every port; while it is null, "/" goes through Find like any other
		/// path.
		/// </summary>
		public static string RootRedirectUrl;

		// port -> the listener that the apps on that port share
		private static Hashtable listeners=new Hashtable();
		// virtual path -> Server, for each port's listener
		private static Hashtable apps=new Hashtable();

		private int port;
		private string virtualPath;
		private string physicalPath;
		private Host host;

		public Server(int port, string virtualPath, string physicalPath) {
			this.port=port;
			// Leading and trailing slashes are normalised, so "app", "/app/" and "app/" all become
			// "/app".
			this.virtualPath="/"+virtualPath.Trim('/');
			this.physicalPath=Path.GetFullPath(physicalPath);
		}

		/// <summary>
		/// Makes the app's ASP.NET host and adds the app to its port's listener, starting that
		/// listener on a thread of its own, which keeps the process alive.
		/// </summary>
		public void Start() {
			// The host type's assembly must be in the app's bin folder for its AppDomain to load it.
			string bin=Path.Combine(physicalPath, "bin");
			Directory.CreateDirectory(bin);
			string assembly=typeof(Host).Assembly.Location;
			File.Copy(assembly, Path.Combine(bin, Path.GetFileName(assembly)), true);
			// CreateApplicationHost returns a proxy into the new AppDomain; because Host is a
			// MarshalByRefObject, calls on it run in that domain.
			host=(Host)ApplicationHost.CreateApplicationHost(typeof(Host), virtualPath, physicalPath);

			lock(listeners) {
				// The key is the port followed by the lower-cased path, e.g. 8080 and "/Photos"
				// give "8080/photos"; starting another app with the same port and path replaces
				// the earlier entry.
				apps[port+virtualPath.ToLower()]=this;
				// Only the first app on a port creates its listener; later apps on that port are
				// found through the apps table.
				if(listeners[port]==null) {
					HttpListener listener=new HttpListener();
					listener.Prefixes.Add("http://*:"+port+"/");
					listener.Start();
					listeners[port]=listener;
					Thread thread=new Thread(new ParameterizedThreadStart(Listen));
					thread.Name="Web server on port "+port;
					thread.Start(listener);
				}
			}
		}

		private static void Listen(object state) {
			HttpListener listener=(HttpListener)state;
			while(listener.IsListening) {
				HttpListenerContext context;
				try {
					// GetContext blocks until a request arrives and throws HttpListenerException
					// once the listener is stopped, which ends this thread.
					context=listener.GetContext();
				}
				catch(HttpListenerException) {
					return;
				}
				// Answering on the thread pool keeps a slow page from holding up the accepting of
				// further requests.
				ThreadPool.QueueUserWorkItem(new WaitCallback(Answer), context);
			}
		}

		private static void Answer(object state) {
			HttpListenerContext context=(HttpListenerContext)state;
			HttpListenerResponse response=context.Response;
			try {
				string path=context.Request.Url.AbsolutePath;
				if(path=="/" && RootRedirectUrl!=null) {
					response.Redirect(RootRedirectUrl);
					return;
				}
				// Uses the port of the request's URL, which for a listener bound to one port
				// matches that listener.
				Server app=Find(context.Request.Url.Port, path);
				if(app==null) {
					response.StatusCode=404;
					return;
				}
				// A path equal to the virtual path, e.g. "/photos", is redirected to "/photos/" so
				// relative links resolve inside the app; it also guarantees Process has a
				// separator to skip.
				if(path.Length==app.virtualPath.Length) {
					response.Redirect(app.virtualPath+"/");
					return;
				}
				app.Process(context);
			}
			catch(Exception e) {
				Trace.WriteLine(e);
				// Any failure is written to Trace and answered with 500; the finally block still
				// closes the response.
				response.StatusCode=500;
			}
			finally {
				response.Close();
			}
		}

		/// <summary>
		/// The app whose virtual path is the longest one that the path starts with.
		/// </summary>
		private static Server Find(int port, string path) {
			lock(listeners) {
				Server found=null;
				string lower=path.ToLower();
				// Example: with apps "/a" and "/a/b", the path "/a/b/c" matches both and "/a/b"
				// wins as longer; "/ab" matches neither, because a prefix must be followed by "/"
				// or end the path.
				foreach(Server app in apps.Values) {
					string prefix=app.virtualPath.ToLower();
					if(app.port==port && (lower==prefix || lower.StartsWith(prefix+"/")) &&
						(found==null || prefix.Length>found.virtualPath.Length)) {
						found=app;
					}
				}
				return found;
			}
		}

		private void Process(HttpListenerContext context) {
			HttpListenerRequest request=context.Request;
			// An empty array rather than null, since the worker request reports its body as fully
			// preloaded.
			byte[] body=new byte[0];
			if(request.HasEntityBody) {
				MemoryStream content=new MemoryStream();
				request.InputStream.CopyTo(content);
				body=content.ToArray();
			}
			// Headers are flattened into alternating name and value entries so they cross the
			// AppDomain boundary as a plain string array.
			string[] headers=new string[request.Headers.Count*2];
			for(int i=0; i<request.Headers.Count; i++) {
				headers[2*i]=request.Headers.GetKey(i);
				headers[2*i+1]=request.Headers.Get(i);
			}
			// Drops the virtual path and the slash after it, e.g. "/photos/view.aspx" under
			// "/photos" gives "view.aspx".
			string page=request.Url.AbsolutePath.Substring(virtualPath.Length+1);
			string query=request.Url.Query.TrimStart('?');
			Host.Response answer=host.ProcessRequest(request.HttpMethod, page, query, headers, body,
				request.RemoteEndPoint.Address.ToString(), port);

			HttpListenerResponse response=context.Response;
			response.StatusCode=answer.Status;
			response.StatusDescription=answer.StatusDescription;
			for(int i=0; i<answer.Headers.Count; i+=2) {
				string name=(string)answer.Headers[i];
				string value=(string)answer.Headers[i+1];
				// Content-Length is skipped here because it is set from the actual body length
				// below.
				if(string.Compare(name, "Content-Length", true)==0) {
					continue;
				}
				if(string.Compare(name, "Content-Type", true)==0) {
					response.ContentType=value;
				}
				else if(string.Compare(name, "Location", true)==0) {
					response.RedirectLocation=value;
				}
				else {
					response.AddHeader(name, value);
				}
			}
			byte[] output=answer.Body;
			// Content length is set before any body bytes are written.
			response.ContentLength64=output.Length;
			response.OutputStream.Write(output, 0, output.Length);
		}
	}

	/// <summary>
	/// Lives in the web app's AppDomain and runs its requests through ASP.NET.
	/// </summary>
	public class Host : MarshalByRefObject {
		[Serializable]
		public class Response {
			public int Status=200;
			public string StatusDescription="OK";
			public ArrayList Headers=new ArrayList();
			public byte[] Body;
		}

		/// <summary>
		/// A null lease never expires, so the proxy stays usable however long the server sits idle.
		/// </summary>
		public override object InitializeLifetimeService() {
			return null;
		}

		public Response ProcessRequest(string verb, string page, string query, string[] headers, byte[] body, string remoteAddress, int port) {
			WorkerRequest request=new WorkerRequest(verb, page, query, headers, body, remoteAddress, port);
			HttpRuntime.ProcessRequest(request);
			// HttpRuntime.ProcessRequest can finish asynchronously; waiting for EndOfRequest to
			// set Done ensures the output is complete before it is read.
			request.Done.WaitOne();
			request.Answer.Body=request.Output.ToArray();
			return request.Answer;
		}
	}

	internal class WorkerRequest : SimpleWorkerRequest {
		public readonly Host.Response Answer=new Host.Response();
		public readonly MemoryStream Output=new MemoryStream();
		public readonly ManualResetEvent Done=new ManualResetEvent(false);
		private string verb;
		private string[] headers;
		private byte[] body;
		private string remoteAddress;
		private int port;

		public WorkerRequest(string verb, string page, string query, string[] headers, byte[] body, string remoteAddress, int port)
			: base(page, query, TextWriter.Null) {
			this.verb=verb;
			this.headers=headers;
			this.body=body;
			this.remoteAddress=remoteAddress;
			this.port=port;
		}

		public override string GetHttpVerbName() { return verb; }
		public override string GetRemoteAddress() { return remoteAddress; }
		public override int GetLocalPort() { return port; }
		public override byte[] GetPreloadedEntityBody() { return body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }

		public override string GetKnownRequestHeader(int index) {
			// Known headers are looked up by name in the same flat array as unknown ones.
			return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name) {
			// Case-insensitive linear search; with duplicate names the first occurrence is
			// returned.
			for(int i=0; i<headers.Length; i+=2) {
				if(string.Compare(headers[i], name, true)==0) {
					return headers[i+1];
				}
			}
			return null;
		}

		public override string[][] GetUnknownRequestHeaders() {
			string[][] all=new string[headers.Length/2][];
			for(int i=0; i<all.Length; i++) {
				all[i]=new string[] { headers[2*i], headers[2*i+1] };
			}
			return all;
		}

		public override void SendStatus(int statusCode, string statusDescription) {
			Answer.Status=statusCode;
			Answer.StatusDescription=statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value) {
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		public override void SendUnknownResponseHeader(string name, string value) {
			// Names and values alternate in Headers, the layout Process reads back two entries at
			// a time.
			Answer.Headers.Add(name);
			Answer.Headers.Add(value);
		}

		public override void SendResponseFromMemory(byte[] data, int length) {
			Output.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length) {
			using(FileStream file=File.OpenRead(filename)) {
				file.Seek(offset, SeekOrigin.Begin);
				// A negative length means everything from offset to the end of the file.
				byte[] data=new byte[length<0 ? file.Length-offset : length];
				int read=file.Read(data, 0, data.Length);
				Output.Write(data, 0, read);
			}
		}

		public override void FlushResponse(bool finalFlush) {
		}

		public override void EndOfRequest() {
			// Releases ProcessRequest, which is waiting on Done.
			Done.Set();
		}
	}
}
