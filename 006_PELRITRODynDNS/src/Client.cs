using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Provides methods to be used by various Dynamic DNS client software
	/// to detect change in IP address and update the Dynamic DNS Service.
	/// </summary>
	public class Client
	{
		private const string clientVersion = "Lumora Dynamic DNS Client v1.0";
		private static int timeout = 10000; // 10 Seconds

		/// <summary>
		/// Installed once per AppDomain before any request, so it affects every HTTPS request in
		/// the process.
		/// </summary>
		static Client()
		{
			//use a certificate policy that accepts only certificates
			//without validation problems
			ServicePointManager.CertificatePolicy = new CertPolicy();
		}

		/// <summary>
		/// Returns the address as the first response line for O1Remote, otherwise the first local
		/// host address. For O1Remote, null means the body was empty. For the local path, null
		/// means the host has no addresses.
		/// </summary>
		public static string GetIPAddress(string getIPUrl, IPDetectionMethods ipDetectionMethod, NetworkCredential credential, WebProxy proxy)
		{
			if(getIPUrl == null || credential == null)
				throw new ArgumentNullException();

			WebResponse webresp = null;
			string ipaddress = null;

			if(ipDetectionMethod == IPDetectionMethods.O1Remote)
			{
				try
				{
					try
					{
						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(getIPUrl);
		
						//need to set the 'Authorization' header
						string token = credential.UserName + ":" + credential.Password;
					
						req.Headers.Add("Authorization", "Basic " + 
							Convert.ToBase64String(new UTF8Encoding().GetBytes(token)));

						req.Headers.Add("User_Agent", clientVersion);

						//use a proxy if one is configured
						if(proxy == null)
							req.Proxy = GlobalProxySelection.Select;
						else
							req.Proxy = proxy;

						//connection parameters
						req.Timeout = timeout;

						webresp = req.GetResponse();

						// Only the first line of the body is read; the rest is ignored.
						ipaddress = new StreamReader(webresp.GetResponseStream()).ReadLine();
					}
					catch (UriFormatException e)
					{
						throw new IPAddressDetectionException("Url for the update method is invalid: " + getIPUrl, e);
					}
					catch (NotSupportedException e)
					{
						throw new IPAddressDetectionException("Url for the update method is invalid: " + getIPUrl, e);
					}
					catch (ArgumentNullException e)
					{
						throw new IPAddressDetectionException("Url for the update method is invalid: " + getIPUrl, e);
					}
					catch (WebException e)
					{
						// A 401 becomes UnauthorizedException so callers can stop retrying and
						// prompt the user.
						if (e.Status == WebExceptionStatus.ProtocolError)
						{
							if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
								throw new UnauthorizedException("Incorrect username or password.", e);

							try
							{
								// Generate always throws, so control never falls through to the
								// timeout check after it.
								DynDNSExceptionGenerator.Generate(new StreamReader(e.Response.GetResponseStream()).ReadLine());
							}
							catch(DynDNSException dnde)
							{
								throw new IPAddressDetectionException(dnde.Message, dnde);
							}
							finally
							{
								// Closes the error response whether or not Generate threw.
								e.Response.Close();
							}
						}

						if(e.Status == WebExceptionStatus.Timeout)
							throw new TimeoutException("Request timed out.", e);

						throw new ConnectionException("Connection error. Check proxy settings and network connection.", e);
					}
				}
				finally
				{
					if(webresp != null)
						webresp.Close();
				}
			}
			else
			{
				ipaddress = GetLocalIPAddress();
			}
			
			return ipaddress;
		}

		/// <summary>
		/// Updates the Dynamic DNS Service by sending an HTTP request.
		/// </summary>
		/// <exception cref="UnauthorizedException">The username or password is incorrect.</exception>
		/// <exception cref="DynDNSException">The server generated a Dynamic DNS protocol error.</exception>
		/// <exception cref="ConnectionException">A connection error has occured when sending the request.</exception>
		/// <exception cref="TimeoutException">Request timed out.</exception>
		/// <exception cref="ArgumentNullException">One or more parameters is null.</exception>
		/// <param name="updateUrl">The accept URL.</param>
		/// <param name="site">The site name. Usually "default".</param>
		/// <param name="credential">The username and password for performing the update.</param>
		/// <param name="proxy">The proxy to use. Usually null.</param>
		/// <returns>The IP address assigned to the site including all the associated domains.</returns>
		public static string Update(string updateUrl, string site, NetworkCredential credential, WebProxy proxy)
		{
			return Update(updateUrl, site, null, credential, proxy);
		}

		/// <summary>
		/// Updates by hostname when one is given; otherwise by site. At least one of the two must
		/// be non-null.
		/// </summary>
		public static string Update(string updateUrl, string site, string hostname, NetworkCredential credential, WebProxy proxy)
		{
			if(updateUrl == null || credential == null || (site == null && hostname == null))
				throw new ArgumentNullException();

			string ipaddress = null;
			HttpWebResponse webresp = null;
			string url = null;

			// A hostname takes precedence over site; both values are appended without URL
			// encoding.
			if(hostname != null)
				url = updateUrl + "?domainName=" + hostname;
			else
				url = updateUrl + "?site=" + site;

			try
			{
				try
				{
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
		
					//need to set the 'Authorization' header
					string token = credential.UserName + ":" + credential.Password;
					
					req.Headers.Add("Authorization", "Basic " + 
						Convert.ToBase64String(new UTF8Encoding().GetBytes(token)));

					req.Headers.Add("User_Agent", clientVersion);

					//use a proxy if one is configured
					if(proxy == null)
						req.Proxy = GlobalProxySelection.Select;
					else
						req.Proxy = proxy;

					//connection parameters
					req.Timeout = timeout;

					webresp = (HttpWebResponse)req.GetResponse();

					StreamReader sr = new StreamReader(webresp.GetResponseStream());
					ipaddress = sr.ReadLine();
				}
				catch (UriFormatException e)
				{
					throw new DynDNSException("Url for the update method is invalid: " + updateUrl, e);
				}
				catch (NotSupportedException e)
				{
					throw new DynDNSException("Url for the update method is invalid: " + updateUrl, e);
				}
				catch (WebException e)
				{
					if (e.Status == WebExceptionStatus.ProtocolError)
					{
						if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
							throw new UnauthorizedException("Incorrect username or password.", e);

						StreamReader sr = new StreamReader(e.Response.GetResponseStream());

						try
						{
							DynDNSExceptionGenerator.Generate(sr.ReadLine());
						}
						finally
						{
							// Generate always throws, so the error response is closed here.
							e.Response.Close();
						}
					}

					if(e.Status == WebExceptionStatus.Timeout)
						throw new TimeoutException("Request timed out.", e);

					throw new ConnectionException("Connection error. Check proxy settings and network connection.", e);
				}
			}
			finally
			{
				if(webresp != null)
					webresp.Close();
			}
			return ipaddress;
		}
		
		/// <summary>
		/// Returns all the site mappings from the server
		/// This function throws an exception whenever an HTTP error occurs.
		/// </summary>
		/// <returns>An AddressMapping array which contains all the site mappings including their
		/// respective IP addresses.</returns>
		public static AddressMapping[] GetAddressMappings(string getMappingsUrl, NetworkCredential credential, WebProxy proxy)
		{
			if(getMappingsUrl == null || credential == null)
				throw new ArgumentNullException();

			WebResponse webresp = null;
			string mappings = null;

			try
			{
				try
				{
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(getMappingsUrl);
		
					//need to set the 'Authorization' header
					string token = credential.UserName + ":" + credential.Password;
					
					req.Headers.Add("Authorization", "Basic " + 
						Convert.ToBase64String(new UTF8Encoding().GetBytes(token)));

					req.Headers.Add("User_Agent", clientVersion);
					
					//use a proxy if one is configured
					if(proxy == null)
						req.Proxy = GlobalProxySelection.Select;
					else
						req.Proxy = proxy;

					//connection parameters
					req.Timeout = timeout;

					webresp = req.GetResponse();

					mappings = new StreamReader(webresp.GetResponseStream()).ReadLine();
				}
				catch (WebException e)
				{
					if (e.Status == WebExceptionStatus.ProtocolError)
					{
						if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
							throw new UnauthorizedException("Incorrect username or password.", e);

						StreamReader sr = new StreamReader(e.Response.GetResponseStream());

						try
						{
							DynDNSExceptionGenerator.Generate(sr.ReadLine());
						}
						finally
						{
							// Generate always throws, so the error response is closed here.
							e.Response.Close();
						}
					}

					if(e.Status == WebExceptionStatus.Timeout)
						throw new TimeoutException("Request timed out.", e);

					throw new ConnectionException("Connection error. Check proxy settings and network connection.", e);
				}
				catch (UriFormatException e)
				{
					throw new DynDNSException("Url for the update method is invalid: " + getMappingsUrl, e);
				}
				catch (NotSupportedException e)
				{
					throw new DynDNSException("Url for the update method is invalid: " + getMappingsUrl, e);
				}
			}
			finally
			{
				if(webresp != null)
					webresp.Close();
			}
			return DecodeAddressMappings(mappings);
		}

		/// <summary>
		/// Creates a CredentialCache to be used when sending requests.
		/// </summary>
		/// <param name="url">The accept url being used.</param>
		/// <param name="credential">The username and password.</param>
		private static CredentialCache GetCredentialCache(string url, NetworkCredential credential)
		{
			CredentialCache cache = new CredentialCache();
			cache.Add(new Uri(url), "Basic", credential);
			return cache;
		}

		/// <summary>
		/// Parses the site mappings returned by the service into a 
		/// AddressMapping array.
		/// </summary>
		/// <param name="mappings">The string returned by the service.</param>
		/// <returns>A AddressMapping array.</returns>
		private static AddressMapping[] DecodeAddressMappings(string mappings)
		{
			// Empty, null or a single space is treated as having no mappings.
			if(mappings == "" || mappings == null || mappings == " ")
				return null;

			ArrayList list = new ArrayList();

			string[] paragraphs = mappings.Split('|');

			foreach(string line in paragraphs)
			{	
				string[] sitesplit = line.Split('/');

				// Any entry without exactly three '/' parts makes the whole response count as a
				// server error code. Generate always throws.
				if(sitesplit.Length != 3)
					DynDNSExceptionGenerator.Generate(mappings);

				string site = sitesplit[0];
				string ipaddress = sitesplit[1];
				string[] domains = sitesplit[2].Split(';');

				AddressMapping m = new AddressMapping(site, domains, ipaddress);
				list.Add(m);
			}

			AddressMapping[] mappingsArray = new AddressMapping[list.Count];

			int i=0;
			foreach(AddressMapping x in list)
			{
				mappingsArray[i++] = x;
			}

			return mappingsArray;
		}

		private static string GetLocalIPAddress()
		{
			// Takes the first resolved address, which may be a LAN or loopback address rather than
			// the public one.
			IPHostEntry h = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName());

			if(h.AddressList.Length == 0)
				return null;

			return h.AddressList[0].ToString();
		}

		/// <summary>
		/// Main is used here for testing basic connectivity with the server, 
		/// </summary>
		public static void Main(string[] args)
		{
			try
			{
				Console.WriteLine(Client.Update("http://dyndns.example/dyndns/update", "default",
					new NetworkCredential("testuser", "PASSWORD_PLACEHOLDER"), null));
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}

			Console.ReadLine();
		}
	}
}
