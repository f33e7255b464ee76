using System.Web.Services;
using System.Web.Services.Protocols;

namespace dk.talrenix.RalleMex.EvlalioAdapter.ØDUPWebReference
{
	/// <summary>
	/// Client proxy for the ØDUP web service, in the form a web reference generates; only the
	/// ListAlias call is used here.
	/// </summary>
	[WebServiceBinding(Name = "OdupServiceSoapBinding", Namespace = OdupService.c_Namespace)]
	public class OdupService : SoapHttpClientProtocol
	{
		public const string c_Namespace = "urn:odupservice";

		public OdupService()
		{
		}

		/// <summary>
		/// Returns the aliases registered for the partner agreement; bfkId narrows the list to
		/// one accounting unit when given.
		/// </summary>
		[SoapDocumentMethod(c_Namespace + "#ListAlias", RequestNamespace = c_Namespace, ResponseNamespace = c_Namespace)]
		public string[] ListAlias(string partneraftale, string bfkId)
		{
			object[] results = this.Invoke("ListAlias", new object[] { partneraftale, bfkId });
			return (string[])results[0];
		}
	}
}
