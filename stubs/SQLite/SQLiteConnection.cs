// Replacement of sqlite-net's SQLiteConnection, with the members the game's data services call.
// The work is handed to Microsoft.Data.Sqlite over SQLite3 Multiple Ciphers, so Key really
// encrypts the file. Every value goes in as a parameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace RoverGo.Infrastructure.DataAccess.SQLite
{
    public class SQLiteConnection : IDisposable
    {
        private readonly SqliteConnectionStringBuilder _connectionString;
        private SqliteConnection _connection;

        /// <summary>
        /// Unlike sqlite-net, whose constructor opens the file at once, this only records the path,
        /// and the connection opens on first use.
        /// </summary>
        public SQLiteConnection(string databasePath)
        {
            _connectionString = new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false };
        }

        /// <summary>
        /// Sets the key the file is encrypted with; Microsoft.Data.Sqlite sends it as PRAGMA key
        /// when the connection opens.
        /// </summary>
        public void Key(string key)
        {
            _connectionString.Password = key;
            Close();
        }

        /// <summary>
        /// createFlags is ignored here, while sqlite-net uses it for implicit keys and indexes.
        /// </summary>
        public int CreateTable<T>(CreateFlags createFlags = CreateFlags.None)
        {
            var columns = Columns(typeof(T)).Select(c =>
                $"\"{c.Name}\" {SqlType(c.PropertyType)}" +
                (c.IsDefined(typeof(PrimaryKeyAttribute)) ? " PRIMARY KEY" : "") +
                (c.IsDefined(typeof(AutoIncrementAttribute)) ? " AUTOINCREMENT" : ""));
            return Execute($"CREATE TABLE IF NOT EXISTS \"{TableName(typeof(T))}\" ({string.Join(", ", columns)})");
        }

        /// <summary>
        /// Every row of the table read as T.
        /// </summary>
        public IEnumerable<T> Table<T>() where T : new()
        {
            // All rows are read into a list at once, unlike sqlite-net, whose Table returns a
            // query that runs when enumerated.
            var columns = Columns(typeof(T)).ToList();
            var rows = new List<T>();
            using (var command = Open().CreateCommand())
            {
                command.CommandText = $"SELECT {string.Join(", ", columns.Select(c => $"\"{c.Name}\""))} FROM \"{TableName(typeof(T))}\"";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new T();
                        for (var i = 0; i < columns.Count; i++)
                        {
                            columns[i].SetValue(row, FromColumn(reader.GetValue(i), columns[i].PropertyType));
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public int DeleteAll<T>()
        {
            return Execute($"DELETE FROM \"{TableName(typeof(T))}\"");
        }

        public int Insert(object obj)
        {
            // Unlike sqlite-net, the key that SQLite assigns to an AutoIncrement property is not
            // written back to obj.
            var columns = Columns(obj.GetType()).Where(c => !c.IsDefined(typeof(AutoIncrementAttribute))).ToList();
            using (var command = Open().CreateCommand())
            {
                command.CommandText = $"INSERT INTO \"{TableName(obj.GetType())}\" ({string.Join(", ", columns.Select(c => $"\"{c.Name}\""))}) " +
                                      $"VALUES ({string.Join(", ", columns.Select((c, i) => "$p" + i))})";
                for (var i = 0; i < columns.Count; i++)
                {
                    command.Parameters.AddWithValue("$p" + i, ToColumn(columns[i].GetValue(obj)));
                }
                return command.ExecuteNonQuery();
            }
        }

        public int InsertAll(IEnumerable objects)
        {
            var count = 0;
            using (var transaction = Open().BeginTransaction())
            {
                foreach (var obj in objects)
                {
                    count += Insert(obj);
                }
                transaction.Commit();
            }
            return count;
        }

        public void Dispose()
        {
            Close();
        }

        private SqliteConnection Open()
        {
            if (_connection == null)
            {
                _connection = new SqliteConnection(_connectionString.ToString());
                _connection.Open();
            }
            return _connection;
        }

        private void Close()
        {
            _connection?.Dispose();
            _connection = null;
        }

        private int Execute(string sql)
        {
            using (var command = Open().CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteNonQuery();
            }
        }

        private static string TableName(Type type)
        {
            return type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name;
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(IgnoreAttribute)));
        }

        private static string SqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return "TEXT";
            if (type == typeof(double) || type == typeof(float)) return "REAL";
            return "INTEGER";
        }

        private static object ToColumn(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case DateTime time: return time.Ticks;
                case TimeSpan span: return span.Ticks;
                case Enum _: return Convert.ToInt32(value);
                default: return value;
            }
        }

        private static object FromColumn(object value, Type type)
        {
            if (value is DBNull) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(DateTime)) return new DateTime(Convert.ToInt64(value));
            if (type == typeof(TimeSpan)) return new TimeSpan(Convert.ToInt64(value));
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt32(value));
            return Convert.ChangeType(value, type);
        }
    }
}
