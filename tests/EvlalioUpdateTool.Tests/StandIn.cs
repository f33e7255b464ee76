using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mono.Data.Sqlite;

namespace RalleMex.Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in from stubs/ once per test run, on a free port with login
	/// sa:Secret1, and gives direct SQLite access to its data folder for setting up and checking.
	/// </summary>
	public static class StandIn
	{
		public const string Password = "Secret1";
		public static readonly string Data = Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + Guid.NewGuid().ToString("N"));
		public static readonly string Server = Start();

		static string Start()
		{
			return "127.0.0.1," + RunOnFreePort(port => SqlServerStandIn.Program.Main(new[] { port, Data, "sa:" + Password }));
		}

		/// <summary>Runs a stand-in's Main with a free port on a background thread; returns the port once it accepts connections.</summary>
		public static int RunOnFreePort(Action<string> main)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Thread server = new Thread(() => main(port.ToString()));
			server.IsBackground = true;
			server.Start();
			for (int i = 0; i < 100; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", port))
					{
						break;
					}
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			return port;
		}

		/// <summary>Runs SQL on a database's file, with @p0, @p1, ... as parameters; returns the first value.</summary>
		public static object Sql(string database, string sql, params object[] values)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Server == null ? null : Data, database + ".db")))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = sql;
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, values[i]);
				}
				return command.ExecuteScalar();
			}
		}
	}
}
