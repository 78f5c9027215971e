using System.IO;
using System.Net;

namespace PELRITRO.WebServer {
	public partial class WebServerService {
		/// <summary>
		/// Requests the URL and reads its answer; a failure throws.
		/// </summary>
		private static void InvokeUrl(string url) {
			WebRequest request=WebRequest.Create(url);
			using(WebResponse response=request.GetResponse()) {
				new StreamReader(response.GetResponseStream()).ReadToEnd();
			}
		}
	}
}
