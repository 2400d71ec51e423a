/*
 * Runs database version upgrades for Microsoft SQL Server over one connection supplied by the
 * caller. The stored version is read from and written to a DbVersion table. Create and upgrade
 * scripts are found among the keys of DbVersion.ResourceManager, where each key's name encodes the
 * versions the script spans. A script runs batch by batch, split on GO lines, inside one
 * transaction. CreateDatabase switches the shared connection to the new database, so calls made
 * after it act on that database.
 */
using System;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using BelneLin.Database;
using BelneLin.Database.DbUpgrade;

namespace GALVETIX.DbUpgrade.SqlServer
{
	/// <summary>
	/// Будет апгрейдить базу данных, для MSSQL Server
	/// </summary>
	public class SqlUpgradeWorker : UpgradeWorker
	{
		/// <summary>
		/// Reported by GetDbVersion, with an empty app id, when the table has no row or an empty
		/// version value.
		/// </summary>
		private readonly static Version nullVersion = new Version(1, 0, 0);
		private readonly SqlConnection m_connection;

		public SqlUpgradeWorker(SqlConnection connection, DbVersionUpgrade dbVersion)
			: base(dbVersion)
		{
			m_connection = connection;
		}

		protected override bool ValidateDbSchema()
		{
			using (SqlCommand command = m_connection.CreateCommand())
			{
				// object_id gives NULL for a missing table, which ExecuteScalar returns as DBNull,
				// so the result is true only when DbVersion exists.
				command.CommandText = "SELECT object_id('[dbo].[DbVersion]')";

				return command.ExecuteScalar() is DBNull == false;
			}
		}

		protected override BelneLin.Database.DbVersion GetDbVersion()
		{
			using( SqlCommand command = m_connection.CreateCommand())
			{
				command.CommandText = "SELECT TOP 1 * FROM [dbo].[DbVersion] ORDER BY [date] desc";
				string version = string.Empty;
				string appId = string.Empty;

				using (SqlDataReader reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						// Columns are found by lower-cased name rather than by position, so a
						// table without an app_id column still yields its version and leaves appId
						// empty.
						for (int i = 0; i < reader.FieldCount; i++)
						{
							switch (reader.GetName(i).ToLower())
							{
								case "version":
									version = reader.GetString(i);
									break;
								case "app_id":
									appId = reader.GetString(i);
									break;
							}
						}
					}
				}

				// new Version throws on text it cannot parse as a version.
				return string.IsNullOrEmpty(version) ? new DbVersion(nullVersion, string.Empty) : new DbVersion(new Version(version), appId);
			}
		}

		protected override void SetDbVersion(Version version)
		{
			using (SqlCommand command = m_connection.CreateCommand())
			{
				// Deleting first leaves a single row. The insert that names app_id goes through
				// sp_executesql so it is compiled only when that column exists; a direct INSERT
				// naming a missing column would fail to compile on older tables.
				command.CommandText = @"
DELETE FROM [dbo].[DbVersion]
IF EXISTS (SELECT * FROM syscolumns WHERE id = object_id('DbVersion') AND name = 'app_id')
	EXECUTE sp_executesql N'INSERT INTO [dbo].[DbVersion] ([version], [date], [app_id]) VALUES (@version, getdate(), @appId)', N'@version nvarchar(max), @appId nvarchar(max)', @version, @appId
ELSE
	EXECUTE sp_executesql N'INSERT INTO [dbo].[DbVersion] ([version], [date]) VALUES (@version, getdate())', N'@version nvarchar(max)', @version
";
				// ToString(3) writes major.minor.build, for example 2.5.1, which is the form
				// GetDbVersion parses back.
				command.Parameters.AddWithValue("@version", version.ToString(3));
				command.Parameters.AddWithValue("@appId", Convert.ToString(DbVersion.AppId));

				command.ExecuteNonQuery();
			}
		}

		protected override void CreateDatabase(string databaseName)
		{
			using (SqlCommand command = m_connection.CreateCommand())
			{
				// Closing brackets are doubled so the whole name stays one bracketed identifier:
				// a]b becomes [a]]b].
				string dbName = string.Format("[{0}]", databaseName.Replace("]", "]]"));

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendFormat("CREATE DATABASE {0};", dbName);
				sb.AppendLine();
				sb.AppendFormat("ALTER DATABASE {0} SET RECOVERY SIMPLE;", dbName);
				sb.AppendLine();
				sb.AppendFormat("ALTER DATABASE {0} SET AUTO_SHRINK ON;", dbName);
				sb.AppendLine();

				command.CommandText = sb.ToString();
				command.ExecuteNonQuery();

				m_connection.ChangeDatabase(databaseName);
			}
		}

		protected override ScriptInfo GetUpgradeScript(Version currentVersion)
		{
			// For current version 1.2.3 the prefix becomes Upgrade_1_2_3_to_. A key
			// Upgrade_1_2_3_to_1_3_0 then gives the end version 1.3.0: the text after _to_ with
			// underscores turned back into dots.
			string resource = GetResourceByFilter("Upgrade_" + currentVersion.ToString(3) + "_to_");
			if (resource != string.Empty)
			{
				Version begin = currentVersion;
				Version end = new Version(resource.Substring(resource.IndexOf("_to_") + 4).Replace("_", "."));
				string value = DbVersion.ResourceManager.GetString(resource);

				return new ScriptInfo(begin, end, value);
			}

			return null;
		}

		protected override ScriptInfo GetCreateScript()
		{
			// Only a script for the target version itself is looked up; the result spans from an
			// empty Version to DbVersion.Version.
			string resource = GetResourceByFilter("Create_" + DbVersion.Version.ToString(3));
			if (resource != string.Empty)
			{
				return new ScriptInfo(new Version(), DbVersion.Version, DbVersion.ResourceManager.GetString(resource));
			}

			return null;
		}

		protected override void ShrinkDatabase()
		{
            string dbName = string.Format("[{0}]", m_connection.Database.Replace("]", "]]"));
            SqlCommand command = m_connection.CreateCommand();
            // A timeout of 0 lets the shrink run with no time limit.
            command.CommandTimeout = 0;
            command.CommandText = string.Format("DBCC SHRINKDATABASE ({0})", dbName);
            command.ExecuteNonQuery();
		}

		protected override void Execute(string script)
		{
			// If any batch fails, all batches run so far are rolled back and the exception is
			// rethrown.
			SqlTransaction transaction = m_connection.BeginTransaction();
			try
			{
				SqlCommand command = m_connection.CreateCommand();
				command.Transaction = transaction;
                command.CommandTimeout = 0;

				// Splitting on both \r and \n leaves empty entries between CRLF pairs, which the
				// blank check skips. A line that trims to exactly GO ends a batch, because GO is a
				// batch separator and is not sent to the server.
				string[] commands = script.Split(new char[]{'\r', '\n'});
				string curCommand = string.Empty;
				foreach (string cmd in commands)
				{
					if (cmd.Trim() == string.Empty)
					{
						continue;
					}

					if (cmd.Trim() == "GO")
					{
						if (curCommand != string.Empty)
						{
							command.CommandText = curCommand;
							command.ExecuteNonQuery();
							curCommand = string.Empty;
						}
					}
					else
					{
						if (curCommand != string.Empty)
						{
							curCommand += Environment.NewLine;
						}

						curCommand += cmd;
					}
				}

				// The last batch runs even without a closing GO.
				if (curCommand != string.Empty)
				{
					command.CommandText = curCommand;
					command.ExecuteNonQuery();
				}

				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
		}

		private string GetResourceByFilter(string filter)
		{
			// заменить точки на подчеркивания
			filter = filter.Replace(".", "_");

			// Only the invariant-culture set is read, without falling back to parent cultures. The
			// first key that starts with the filter, in enumeration order, is returned; an empty
			// string means no key matched.
			ResourceSet set = DbVersion.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
			foreach (System.Collections.DictionaryEntry entry in set)
			{
				if(entry.Key.ToString().StartsWith(filter))
				{
					return entry.Key.ToString();
				}
			}

			return string.Empty;
		}
	}
}
