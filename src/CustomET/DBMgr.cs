/*
 * Stores the save data in an SQLite file, opening a new connection for every call and closing it
 * afterwards; with pooling off, disposing the connection releases the file. The first open that
 * finds no file runs the embedded Save.sql script on it. Each public method runs one statement
 * whose arguments are bound in order as $p0, $p1 and so on.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace CustomET
{
    /// <summary>
    /// The save data: a SQLite file under Application.persistentDataPath, made from Save.sql when it
    /// is new. PublicInfo holds numbered values under a name, GameInfo single values.
    /// </summary>
    public class DBMgr
    {
        private SqliteConnection Open()
        {
            string path = Path.Combine(Application.persistentDataPath, "save.db");
            // This is checked before opening, because opening creates a missing file, after which
            // it would no longer look new.
            bool isNew = File.Exists(path) == false;
            SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
            connection.Open();
            if (isNew)
            {
                using (StreamReader reader = new StreamReader(typeof(DBMgr).Assembly.GetManifestResourceStream("Save.sql")))
                {
                    // The whole script runs as one command, so it may hold several statements.
                    Command(connection, reader.ReadToEnd()).ExecuteNonQuery();
                }
            }
            return connection;
        }

        private SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("$p" + i, values[i]);
            }
            return command;
        }

        private void Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            {
                Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        public Dictionary<int, string> GetPublicInfoDict(string name)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            using (SqliteConnection connection = Open())
            using (SqliteDataReader reader = Command(connection, "SELECT Key, Value FROM PublicInfo WHERE Name = $p0 ORDER BY Key", name).ExecuteReader())
            {
                while (reader.Read())
                {
                    // Rows come in ascending key order; a name with no rows gives an empty
                    // dictionary.
                    dict[reader.GetInt32(0)] = reader.GetString(1);
                }
            }
            return dict;
        }

        public void SavePublicInfo(string name, int key, string value)
        {
            // INSERT OR REPLACE overwrites a row only where a unique key of the table matches;
            // otherwise it adds a new one.
            Execute("INSERT OR REPLACE INTO PublicInfo (Name, Key, Value) VALUES ($p0, $p1, $p2)", name, key, value);
        }

        public string GetGameInfo(string key)
        {
            using (SqliteConnection connection = Open())
            {
                // No row gives null, as does a value that is not stored as text.
                return Command(connection, "SELECT Value FROM GameInfo WHERE Key = $p0", key).ExecuteScalar() as string;
            }
        }

        public void SaveGameInfo(string key, string value)
        {
            Execute("INSERT OR REPLACE INTO GameInfo (Key, Value) VALUES ($p0, $p1)", key, value);
        }
    }
}
