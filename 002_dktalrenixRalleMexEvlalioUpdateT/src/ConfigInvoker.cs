namespace dk.talrenix.RalleMex.EvlalioCommon
{
	/// <summary>
	/// Names shared with the invoker that reads a partner folder.
	/// </summary>
	public class ConfigInvoker
	{
		/// <summary>
		/// The partner folder's configuration file, the one VelroTra edits.
		/// </summary>
		public const string XMLConfigFile = "config.xml";
	}
}
