namespace dk.talrenix.RalleMex.EvlalioCommon
{
	/// <summary>
	/// The database calls the update tool makes; commands run in the open transaction when there
	/// is one.
	/// </summary>
	public interface IUpdateDataAccess
	{
		void OpenDBConnection(string server, string database, string user, string password);
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		void ExecuteCmd(string sql);
		string ExecuteScalar(string sql);
		void CloseDBConnection();
	}
}
