using System;
using System.Net;
using System.Text;
using dk.talrenix.RalleMex.EvlalioAdapter.ØDUPWebReference;

namespace dk.talrenix.RalleMex.EvlalioAdapter
{
	/// <summary>
	/// ØDUP service client for one partner agreement that signs every call with HTTP Basic
	/// authorization from the login and password.
	/// </summary>
	public class BasicEvlalioService : OdupService
	{
		private string m_Partneraftale;
		private string m_Authorization;

		public BasicEvlalioService(string partneraftale, string login, string password, string serviceUrl)
		{
			m_Partneraftale = partneraftale;
			m_Authorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(login + ":" + password));
			this.Url = serviceUrl;
		}

		protected override WebRequest GetWebRequest(Uri uri)
		{
			WebRequest request = base.GetWebRequest(uri);
			request.Headers["Authorization"] = m_Authorization;
			return request;
		}
	}
}
