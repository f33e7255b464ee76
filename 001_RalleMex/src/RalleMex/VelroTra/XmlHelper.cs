using System.Xml;

namespace RalleMex.VelroTra
{
	/// <summary>
	/// The XmlHelper is a generic class filled with static support functions.
	/// </summary>
	public class XmlHelper
	{
		/// <summary>
		/// Contructor
		/// </summary>
		public  XmlHelper() {}
		/// <summary>
		/// Gets the first element by a specified name
		/// </summary>
		/// <param name="elementName">Name of the specified element</param>
		/// <param name="xmlConfig">Reference to the xml document</param>
		public static string GetFirstElementByName(string elementName,XmlDocument xmlConfig)
		{
			// Matches the element name anywhere in the document, and the first match is taken in
			// document order.
			XmlNodeList listResult = xmlConfig.GetElementsByTagName(elementName);
			if (listResult!=null && listResult.Count>0) 
			{
				// InnerText joins the text of all descendants, so a nested element yields its
				// combined text.
				return listResult[0].InnerText;
			}
			else 
			{
				// An empty string is returned when no element matches.
				return "";
			}
		}
	}
}
