/*
 * Reads and changes the links of one module in a SQLite table, opening and disposing a fresh
 * connection for each call. Every statement, reads included, is built by Command, which binds the
 * same four parameters and so ties each query to the moduleId given to the constructor. Open
 * creates the table on its first call in the process, before any statement runs. Ids are stored as
 * text, and GetAll parses them back into Guids.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Mono.Data.Sqlite;

namespace obroVio.Data
{
    /// <summary>
    /// The links of one module, kept in the SQLite database of the connection string "Links".
    /// </summary>
    public class ud_LinkDB
    {
        /// <summary>
        /// The table is created on the first use in this process.
        /// </summary>
        private static bool tableCreated;

        /// <summary>
        /// Scopes every statement. GetAll filters by it and Insert stores it. Update and Delete
        /// match it together with the Guid, so an instance for one module cannot change another
        /// module's rows.
        /// </summary>
        private readonly int moduleId;

        public ud_LinkDB(int moduleId)
        {
            this.moduleId = moduleId;
        }

        /// <summary>
        /// The module's links, in the order they were added.
        /// </summary>
        public List<ud_Link> GetAll()
        {
            List<ud_Link> links = new List<ud_Link>();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, "SELECT Guid, Name, Link FROM ud_Link WHERE ModuleId = @ModuleId ORDER BY rowid", Guid.Empty, null, null))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Command wrote the Guid as text, so it is parsed back here. Name and Link are
                    // declared NOT NULL, so GetString does not meet a database null in them.
                    links.Add(new ud_Link(new Guid(reader.GetString(0)), reader.GetString(1), reader.GetString(2)));
                }
            }
            return links;
        }

        public void Insert(string name, string link)
        {
            // The new Guid becomes the row's primary key. Insert does not return it, so callers
            // find the row again through GetAll.
            Execute("INSERT INTO ud_Link (Guid, ModuleId, Name, Link) VALUES (@Guid, @ModuleId, @Name, @Link)", Guid.NewGuid(), name, link);
        }

        public void Update(Guid guid, string name, string link)
        {
            // Because ModuleId is also matched, a Guid from another module updates no row, and the
            // statement still completes without error.
            Execute("UPDATE ud_Link SET Name = @Name, Link = @Link WHERE Guid = @Guid AND ModuleId = @ModuleId", guid, name, link);
        }

        public void Delete(Guid guid)
        {
            Execute("DELETE FROM ud_Link WHERE Guid = @Guid AND ModuleId = @ModuleId", guid, null, null);
        }

        private void Execute(string sql, Guid guid, string name, string link)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, guid, name, link))
            {
                command.ExecuteNonQuery();
            }
        }

        private SqliteCommand Command(SqliteConnection connection, string sql, Guid guid, string name, string link)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            command.Parameters.AddWithValue("@ModuleId", moduleId);
            // Bound as its string form, the same text that GetAll parses back; statements that
            // don't use a parameter still get it bound.
            command.Parameters.AddWithValue("@Guid", guid.ToString());
            command.Parameters.AddWithValue("@Name", name);
            command.Parameters.AddWithValue("@Link", link);
            return command;
        }

        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Links"].ConnectionString);
            connection.Open();
            // The flag is static, so once any instance has run the CREATE statement, later calls
            // from every instance skip it.
            if (tableCreated) { return connection; }
            using (SqliteCommand command = new SqliteCommand("CREATE TABLE IF NOT EXISTS ud_Link (Guid TEXT PRIMARY KEY, ModuleId INTEGER NOT NULL, Name TEXT NOT NULL, Link TEXT NOT NULL)", connection))
            {
                command.ExecuteNonQuery();
            }
            tableCreated = true;
            return connection;
        }
    }
}
