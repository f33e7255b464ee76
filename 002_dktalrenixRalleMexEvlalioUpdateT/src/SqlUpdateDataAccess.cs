/*
 * Runs the update tool's SQL on one SQL Server connection opened with SQL login credentials. It
 * keeps at most one transaction, and every command joins that transaction while it is open.
 * OpenDBConnection has to come first, because the other calls use the connection it stores.
 */
using System;
using System.Data.SqlClient;

namespace dk.talrenix.RalleMex.EvlalioCommon
{
	/// <summary>
	/// IUpdateDataAccess on SQL Server. Rollback and close do nothing when there is no open
	/// transaction or connection, since the callers also call them after a failed open.
	/// </summary>
	public class SqlUpdateDataAccess : IUpdateDataAccess
	{
		private SqlConnection m_Connection;
		private SqlTransaction m_Transaction;

		public void OpenDBConnection(string server, string database, string user, string password)
		{
			SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
			connectionBuilder.DataSource = server;
			connectionBuilder.InitialCatalog = database;
			connectionBuilder.UserID = user;
			connectionBuilder.Password = password;
			m_Connection = new SqlConnection(connectionBuilder.ConnectionString);
			m_Connection.Open();
		}

		public void BeginTransaction()
		{
			m_Transaction = m_Connection.BeginTransaction();
		}

		public void CommitTransaction()
		{
			m_Transaction.Commit();
			// Clearing the field makes later commands run outside any transaction until
			// BeginTransaction is called again.
			m_Transaction = null;
		}

		public void RollbackTransaction()
		{
			if (m_Transaction != null)
			{
				SqlTransaction transaction = m_Transaction;
				// The field is cleared before Rollback is called, so a rollback that throws still
				// leaves no stale transaction for later commands.
				m_Transaction = null;
				transaction.Rollback();
			}
		}

		public void ExecuteCmd(string sql)
		{
			CreateCommand(sql).ExecuteNonQuery();
		}

		public string ExecuteScalar(string sql)
		{
			object value = CreateCommand(sql).ExecuteScalar();
			// An empty result and a SQL NULL both give null. Any other value is turned into text,
			// so an int 5 gives "5".
			return value == null || value == DBNull.Value ? null : Convert.ToString(value);
		}

		public void CloseDBConnection()
		{
			if (m_Connection != null)
			{
				m_Connection.Close();
				m_Connection = null;
			}
		}

		private SqlCommand CreateCommand(string sql)
		{
			return new SqlCommand(sql, m_Connection, m_Transaction);
		}
	}
}
