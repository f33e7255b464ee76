// Stand-in for the ØDUP web service, which cannot be had here. Not part of the shipped programs.
// It answers only what VelroTra's Test tab sends: a GET checked for HTTP Basic authorization and
// the SOAP ListAlias call, with the aliases of each partner agreement read from a data file of
// lines "partneraftale=alias,alias,...".
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace OdupStandIn
{
	public class Program
	{
		const string c_Namespace = "urn:odupservice";

		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.WriteLine("Usage: OdupStandIn.exe <port> <login> <password> <data file>");
				return 1;
			}
			string authorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(args[1] + ":" + args[2]));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("ØDUP stand-in listening on http://127.0.0.1:" + args[0] + "/");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context, context.Request.Headers["Authorization"] == authorization, args[3]);
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		static void Answer(HttpListenerContext context, bool authorized, string dataFile)
		{
			if (context.Request.HttpMethod != "POST")
			{
				context.Response.StatusCode = authorized ? 200 : 401;
				Write(context.Response, "text/plain", authorized ? "OK" : "Unauthorized");
				return;
			}
			XmlDocument request = new XmlDocument();
			request.XmlResolver = null;
			request.Load(context.Request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("o", c_Namespace);
			XmlNode partneraftale = request.SelectSingleNode("//o:ListAlias/o:partneraftale", ns);
			string[] aliases = null;
			string fault;
			if (!authorized)
			{
				fault = "Login failed.";
			}
			else if (partneraftale == null)
			{
				fault = "Unknown call; only ListAlias with a partneraftale is served.";
			}
			else
			{
				aliases = Aliases(dataFile, partneraftale.InnerText);
				fault = "Unknown partner agreement '" + partneraftale.InnerText + "'.";
			}

			StringBuilder body = new StringBuilder();
			if (aliases == null)
			{
				context.Response.StatusCode = 500;
				body.Append("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(fault) + "</faultstring></soap:Fault>");
			}
			else
			{
				body.Append("<ListAliasResponse xmlns=\"" + c_Namespace + "\"><ListAliasResult>");
				foreach (string alias in aliases)
				{
					body.Append("<string>" + SecurityElement.Escape(alias) + "</string>");
				}
				body.Append("</ListAliasResult></ListAliasResponse>");
			}
			Write(context.Response, "text/xml; charset=utf-8",
				"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ body + "</soap:Body></soap:Envelope>");
		}

		/// <summary>The aliases of the agreement, or null when the data file does not hold it.</summary>
		static string[] Aliases(string dataFile, string partneraftale)
		{
			foreach (string line in File.ReadAllLines(dataFile))
			{
				int split = line.IndexOf('=');
				if (split > 0 && line.Substring(0, split).Trim() == partneraftale)
				{
					string list = line.Substring(split + 1).Trim();
					return list.Length == 0 ? new string[0] : list.Split(',');
				}
			}
			return null;
		}

		static void Write(HttpListenerResponse response, string contentType, string text)
		{
			byte[] bytes = new UTF8Encoding(false).GetBytes(text);
			response.ContentType = contentType;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
