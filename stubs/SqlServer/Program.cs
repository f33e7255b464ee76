// STAND-IN FOR SQL SERVER, for tests and tries on machines that cannot have one; not SQL Server.
// It speaks only as much TDS 7.4 as System.Data.SqlClient sends (PRELOGIN without encryption,
// LOGIN7, SQL batches, attention, and the transaction manager's begin, commit and rollback) and
// hands the SQL to SQLite, one file <database>.db per database in the data folder. "msdb" always
// exists, "use [name]" switches the database and "create database [name]" makes a new one.
//
// Start: mono SqlServerStandIn.exe <port> <data folder> <user:password> [<user:password> ...]
// and point a config at it with SQLserver 127.0.0.1,<port>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("Usage: SqlServerStandIn.exe <port> <data folder> <user:password> [<user:password> ...]");
				return 1;
			}
			string dataFolder = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(dataFolder);
			Dictionary<string, string> logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 2; i < args.Length; i++)
			{
				int colon = args[i].IndexOf(':');
				logins[args[i].Substring(0, colon)] = args[i].Substring(colon + 1);
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0] + ", data in " + dataFolder);
			while (true)
			{
				Session session = new Session(listener.AcceptTcpClient(), dataFolder, logins);
				Thread thread = new Thread(session.Run);
				thread.IsBackground = true;
				thread.Start();
			}
		}
	}

	/// <summary>
	/// One client connection. Each database the session touches gets its own SQLite connection;
	/// a transaction begins on each of them as it is first used and ends on all of them together.
	/// </summary>
	public class Session
	{
		private const byte TokenDone = 0xFD;
		private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
		// SQL_Latin1_General_CP1_CI_AS
		private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		/// <summary>
		/// Use and create database are recognized only when they make up the whole batch. SQL
		/// Server also takes them among other statements, but here such a batch goes to SQLite as
		/// it stands.
		/// </summary>
		private static readonly Regex UseStatement = new Regex(@"^\s*use\s+(\[(?<name>(?:[^\]]|\]\])*)\]|(?<name>\w+))\s*;?\s*$", RegexOptions.IgnoreCase);
		private static readonly Regex CreateDatabaseStatement = new Regex(@"^\s*create\s+database\s+(\[(?<name>(?:[^\]]|\]\])*)\]|(?<name>\w+))\s*;?\s*$", RegexOptions.IgnoreCase);

		private readonly TcpClient m_Client;
		private readonly NetworkStream m_Stream;
		private readonly string m_DataFolder;
		private readonly Dictionary<string, string> m_Logins;
		private readonly Dictionary<string, SqliteConnection> m_Connections = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
		private readonly List<SqliteConnection> m_InTransaction = new List<SqliteConnection>();
		private int m_PacketSize = 4096;
		private string m_LoginDatabase;
		private string m_Database;
		private bool m_TransactionOpen;
		private long m_TransactionId;

		public Session(TcpClient client, string dataFolder, Dictionary<string, string> logins)
		{
			m_Client = client;
			m_Stream = client.GetStream();
			m_DataFolder = dataFolder;
			m_Logins = logins;
		}

		public void Run()
		{
			try
			{
				byte type, status;
				byte[] message;
				while ((message = ReadMessage(out type, out status)) != null)
				{
					// RESETCONNECTION: a pooled connection is handed to a new user.
					if ((status & 0x08) != 0)
					{
						EndTransaction("ROLLBACK");
						m_Database = m_LoginDatabase;
					}
					BinaryWriter reply = new BinaryWriter(new MemoryStream());
					if (type == 18)
					{
						PreLogin(reply);
					}
					else if (type == 16)
					{
						if (!Login(message, reply))
						{
							Send(reply);
							return;
						}
					}
					else if (type == 1)
					{
						int headers = BitConverter.ToInt32(message, 0);
						Batch(Encoding.Unicode.GetString(message, headers, message.Length - headers), reply);
					}
					else if (type == 14)
					{
						TransactionRequest(BitConverter.ToUInt16(message, BitConverter.ToInt32(message, 0)), reply);
					}
					else if (type == 6)
					{
						Done(reply, DoneAttention, 0);
					}
					else
					{
						Error(reply, 50000, 16, "The SQL Server stand-in does not take TDS message type " + type + ".");
						Done(reply, DoneError, 0);
					}
					Send(reply);
				}
			}
			catch (IOException)
			{
			}
			finally
			{
				foreach (SqliteConnection connection in m_Connections.Values)
				{
					connection.Dispose();
				}
				m_Client.Close();
			}
		}

		private byte[] ReadMessage(out byte type, out byte status)
		{
			MemoryStream message = new MemoryStream();
			type = 0;
			status = 0;
			do
			{
				byte[] header = ReadExactly(8);
				if (header == null)
				{
					return null;
				}
				type = header[0];
				status = (byte)(status | (header[1] & 0x08));
				byte[] body = ReadExactly(((header[2] << 8) | header[3]) - 8);
				message.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0)
				{
					break;
				}
			} while (true);
			return message.ToArray();
		}

		private byte[] ReadExactly(int count)
		{
			byte[] buffer = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = m_Stream.Read(buffer, read, count - read);
				if (n == 0)
				{
					if (read == 0)
					{
						return null;
					}
					throw new IOException("Connection closed inside a packet.");
				}
				read += n;
			}
			return buffer;
		}

		private void Send(BinaryWriter reply)
		{
			byte[] data = ((MemoryStream)reply.BaseStream).ToArray();
			int chunk = m_PacketSize - 8;
			int offset = 0;
			byte packetId = 1;
			do
			{
				int length = Math.Min(chunk, data.Length - offset);
				bool last = offset + length >= data.Length;
				byte[] header = { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
				m_Stream.Write(header, 0, 8);
				m_Stream.Write(data, offset, length);
				offset += length;
			} while (offset < data.Length);
		}

		private static void PreLogin(BinaryWriter reply)
		{
			// Options VERSION, ENCRYPTION (not supported), INSTOPT and MARS (off), each as token,
			// big-endian offset and length, then the terminator and the data.
			byte[] options = { 0, 1, 2, 4 };
			byte[][] values = { new byte[] { 11, 0, 0x08, 0x34, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				reply.Write(options[i]);
				reply.Write((byte)(offset >> 8));
				reply.Write((byte)offset);
				reply.Write((byte)0);
				reply.Write((byte)values[i].Length);
				offset += values[i].Length;
			}
			reply.Write((byte)0xFF);
			foreach (byte[] value in values)
			{
				reply.Write(value);
			}
		}

		private bool Login(byte[] login, BinaryWriter reply)
		{
			// The client's packet size is accepted without the limits that SQL Server applies.
			m_PacketSize = BitConverter.ToInt32(login, 8);
			string user = LoginField(login, 40, false);
			string password = LoginField(login, 44, true);
			string database = LoginField(login, 68, false);
			if (database.Length == 0)
			{
				database = "msdb";
			}
			string expected;
			if (!m_Logins.TryGetValue(user, out expected) || expected != password)
			{
				Error(reply, 18456, 14, string.Format("Login failed for user '{0}'.", user));
				Done(reply, DoneError, 0);
				return false;
			}
			if (!DatabaseExists(database))
			{
				Error(reply, 4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database));
				Error(reply, 18456, 14, string.Format("Login failed for user '{0}'.", user));
				Done(reply, DoneError, 0);
				return false;
			}
			m_LoginDatabase = m_Database = database;
			EnvChange(reply, 1, database, "master");
			EnvChange(reply, 7, Collation, new byte[0]);
			EnvChange(reply, 4, m_PacketSize.ToString(CultureInfo.InvariantCulture), "4096");
			Token(reply, 0xAD, delegate(BinaryWriter w)
			{
				w.Write((byte)1);
				w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
				BVarChar(w, "SQL Server stand-in");
				w.Write(new byte[] { 11, 0, 0x08, 0x34 });
			});
			Done(reply, 0, 0);
			return true;
		}

		/// <summary>A LOGIN7 string: offset and length in characters; the password is scrambled.</summary>
		private static string LoginField(byte[] login, int position, bool scrambled)
		{
			int offset = BitConverter.ToUInt16(login, position);
			int length = BitConverter.ToUInt16(login, position + 2) * 2;
			byte[] text = new byte[length];
			Array.Copy(login, offset, text, 0, length);
			if (scrambled)
			{
				for (int i = 0; i < length; i++)
				{
					int b = text[i] ^ 0xA5;
					text[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
				}
			}
			return Encoding.Unicode.GetString(text);
		}

		private void Batch(string sql, BinaryWriter reply)
		{
			Match use = UseStatement.Match(sql);
			Match create = CreateDatabaseStatement.Match(sql);
			try
			{
				if (use.Success)
				{
					string name = use.Groups["name"].Value.Replace("]]", "]");
					if (!DatabaseExists(name))
					{
						throw new SqlError(911, string.Format("Database '{0}' does not exist. Make sure that the name is entered correctly.", name));
					}
					EnvChange(reply, 1, name, m_Database);
					m_Database = name;
					Done(reply, 0, 0);
				}
				else if (create.Success)
				{
					string name = create.Groups["name"].Value.Replace("]]", "]");
					if (DatabaseExists(name))
					{
						throw new SqlError(1801, string.Format("Database '{0}' already exists. Choose a different database name.", name));
					}
					Connection(name);
					Done(reply, 0, 0);
				}
				else
				{
					// Other batches reach SQLite unchanged, so T-SQL that SQLite does not
					// understand fails with error 50000 instead of running as it would on SQL
					// Server.
					Execute(sql, reply);
				}
			}
			catch (SqlError e)
			{
				Error(reply, e.Number, 16, e.Message);
				Done(reply, DoneError, 0);
			}
			catch (Exception e)
			{
				// What SQLite refuses comes back as a user error (50000), the message SQLite's own.
				Error(reply, 50000, 16, e.Message);
				Done(reply, DoneError, 0);
			}
		}

		private void Execute(string sql, BinaryWriter reply)
		{
			SqliteCommand command = Connection(m_Database).CreateCommand();
			command.CommandText = sql;
			MemoryStream results = new MemoryStream();
			BinaryWriter resultWriter = new BinaryWriter(results);
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				do
				{
					if (reader.FieldCount > 0)
					{
						Result(reader, resultWriter);
					}
				} while (reader.NextResult());
				Done(resultWriter, (ushort)(reader.RecordsAffected > 0 ? DoneCount : 0), Math.Max(reader.RecordsAffected, 0));
			}
			resultWriter.Flush();
			reply.Write(results.ToArray());
		}

		/// <summary>
		/// Sends a result set: a column is INTN(8) when all its values are integers, otherwise
		/// NVARCHAR.
		/// </summary>
		private static void Result(SqliteDataReader reader, BinaryWriter reply)
		{
			int columns = reader.FieldCount;
			List<object[]> rows = new List<object[]>();
			bool[] integer = new bool[columns];
			bool[] seen = new bool[columns];
			while (reader.Read())
			{
				object[] row = new object[columns];
				reader.GetValues(row);
				for (int i = 0; i < columns; i++)
				{
					if (row[i] == null || row[i] is DBNull)
					{
						continue;
					}
					// Columns go out only as 8-byte INTN or NVARCHAR(4000), chosen from the values
					// rather than from the declared types that SQL Server reports. A column
					// holding only NULLs therefore becomes NVARCHAR.
					bool isInteger = row[i] is long || row[i] is int || row[i] is short || row[i] is byte || row[i] is bool;
					integer[i] = (seen[i] ? integer[i] : true) && isInteger;
					seen[i] = true;
				}
				rows.Add(row);
			}
			reply.Write((byte)0x81);
			reply.Write((ushort)columns);
			for (int i = 0; i < columns; i++)
			{
				reply.Write((uint)0);
				reply.Write((ushort)0x0001);
				if (integer[i])
				{
					reply.Write((byte)0x26);
					reply.Write((byte)8);
				}
				else
				{
					reply.Write((byte)0xE7);
					reply.Write((ushort)8000);
					reply.Write(Collation);
				}
				BVarChar(reply, reader.GetName(i));
			}
			foreach (object[] row in rows)
			{
				reply.Write((byte)0xD1);
				for (int i = 0; i < columns; i++)
				{
					bool isNull = row[i] == null || row[i] is DBNull;
					if (integer[i])
					{
						reply.Write((byte)(isNull ? 0 : 8));
						if (!isNull)
						{
							reply.Write(Convert.ToInt64(row[i]));
						}
					}
					else if (isNull)
					{
						reply.Write((ushort)0xFFFF);
					}
					else
					{
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
						reply.Write((ushort)text.Length);
						reply.Write(text);
					}
				}
			}
			Done(reply, DoneMore | DoneCount, rows.Count);
		}

		private void TransactionRequest(ushort request, BinaryWriter reply)
		{
			byte[] descriptor = BitConverter.GetBytes(m_TransactionId);
			// Only begin, commit and rollback are served; savepoints and the other transaction
			// manager requests that SQL Server takes get error 50000 here.
			if (request == 5)
			{
				EndTransaction("ROLLBACK");
				m_TransactionOpen = true;
				Connection(m_Database);
				descriptor = BitConverter.GetBytes(++m_TransactionId);
				EnvChange(reply, 8, descriptor, new byte[0]);
			}
			else if (request == 7 || request == 8)
			{
				EndTransaction(request == 7 ? "COMMIT" : "ROLLBACK");
				EnvChange(reply, (byte)(request == 7 ? 9 : 10), new byte[0], descriptor);
			}
			else
			{
				Error(reply, 50000, 16, "The SQL Server stand-in does not take transaction request " + request + ".");
				Done(reply, DoneError, 0);
				return;
			}
			Done(reply, 0, 0);
		}

		private void EndTransaction(string statement)
		{
			foreach (SqliteConnection connection in m_InTransaction)
			{
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = statement;
				command.ExecuteNonQuery();
			}
			m_InTransaction.Clear();
			m_TransactionOpen = false;
		}

		private bool DatabaseExists(string name)
		{
			// Only msdb exists without a file. Master, tempdb and model, which SQL Server always
			// has, do not exist here unless a file of that name is in the data folder.
			return string.Equals(name, "msdb", StringComparison.OrdinalIgnoreCase) || m_Connections.ContainsKey(name) || File.Exists(DatabaseFile(name));
		}

		private string DatabaseFile(string name)
		{
			return Path.Combine(m_DataFolder, name + ".db");
		}

		/// <summary>Opens (creating the file if needed) the database's SQLite connection.</summary>
		private SqliteConnection Connection(string name)
		{
			SqliteConnection connection;
			if (!m_Connections.TryGetValue(name, out connection))
			{
				connection = new SqliteConnection("Data Source=" + DatabaseFile(name));
				connection.Open();
				m_Connections[name] = connection;
			}
			if (m_TransactionOpen && !m_InTransaction.Contains(connection))
			{
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = "BEGIN";
				command.ExecuteNonQuery();
				m_InTransaction.Add(connection);
			}
			return connection;
		}

		private static void Token(BinaryWriter reply, byte token, Action<BinaryWriter> write)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter bodyWriter = new BinaryWriter(body);
			write(bodyWriter);
			bodyWriter.Flush();
			reply.Write(token);
			reply.Write((ushort)body.Length);
			reply.Write(body.ToArray());
		}

		private static void EnvChange(BinaryWriter reply, byte type, string newValue, string oldValue)
		{
			Token(reply, 0xE3, delegate(BinaryWriter w) { w.Write(type); BVarChar(w, newValue); BVarChar(w, oldValue); });
		}

		private static void EnvChange(BinaryWriter reply, byte type, byte[] newValue, byte[] oldValue)
		{
			Token(reply, 0xE3, delegate(BinaryWriter w)
			{
				w.Write(type);
				w.Write((byte)newValue.Length);
				w.Write(newValue);
				w.Write((byte)oldValue.Length);
				w.Write(oldValue);
			});
		}

		private static void Error(BinaryWriter reply, int number, byte errorClass, string message)
		{
			Token(reply, 0xAA, delegate(BinaryWriter w)
			{
				w.Write(number);
				w.Write((byte)1);
				w.Write(errorClass);
				w.Write((ushort)message.Length);
				w.Write(Encoding.Unicode.GetBytes(message));
				BVarChar(w, "SQL Server stand-in");
				BVarChar(w, "");
				// The line number is always 1 here, where SQL Server reports the line of the batch
				// that failed.
				w.Write(1);
			});
		}

		private static void Done(BinaryWriter reply, ushort status, long count)
		{
			reply.Write(TokenDone);
			reply.Write(status);
			reply.Write((ushort)0);
			reply.Write(count);
		}

		private static void BVarChar(BinaryWriter w, string value)
		{
			w.Write((byte)value.Length);
			w.Write(Encoding.Unicode.GetBytes(value));
		}

		private class SqlError : Exception
		{
			public readonly int Number;

			public SqlError(int number, string message) : base(message)
			{
				Number = number;
			}
		}
	}
}
