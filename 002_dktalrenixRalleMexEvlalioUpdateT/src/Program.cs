using System;

namespace dk.talrenix.RalleMex.EvlalioUpdateTool
{
	/// <summary>
	/// EvlalioUpdateTool.exe &lt;base folder&gt; &lt;sa password&gt; [&lt;sql server&gt; &lt;procedure database&gt;],
	/// started in the folder that holds UpdateConfig.xml, the SQL scripts and the Template folder.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("Brug: EvlalioUpdateTool.exe <basekatalog> <sa password> [<sql server> <procedure database>]");
				return 1;
			}
			Updater updater = new Updater();
			updater.LogEvent += new Updater.LogMessage(Console.WriteLine);

			updater.RaiseLogEvent("Partnerkataloger:");
			updater.GetPartnerDirectories(args[0], false);
			updater.RaiseLogEvent("Program filer:");
			updater.GetProgramFiles(false);

			updater.UpdatePartnerCatalog(args[0], args[1]);
			updater.UpdateProcedureDB(args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null, args[1]);
			return 0;
		}
	}
}
