/*
 * Query, Scalar and Execute each build a parameterized command through Command and run it through
 * Run, while Single returns the first row of Query. Run uses the connection of a transaction it is
 * given; without one, it opens a connection for that call and disposes it afterwards.
 * InTransaction shares one connection and transaction with its work and commits only when the work
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// The shared data helper: opens PostgreSQL from the sqlConString1 setting, runs commands whose
    /// values come as the properties of an anonymous object (@name), and reads rows into domain
    /// entities by column name.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Looked up in AppSettings on every access; no copy is kept in a field.
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.AppSettings["sqlConString1"]; }
        }

        /// <summary>
        /// The connection comes back already open and belongs to the caller, who must dispose it,
        /// as Run and InTransaction do with using.
        /// </summary>
        public static NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, NpgsqlTransaction transaction, string sql, object values)
        {
            var command = new NpgsqlCommand(sql, connection, transaction);
            if (values != null)
            {
                foreach (PropertyInfo p in values.GetType().GetProperties())
                {
                    // Each public property of values becomes a parameter of the same name, so new
                    // { moid = 5, note = (string)null } binds @moid to 5 and @note to
                    // DBNull.Value, the ADO.NET way of sending SQL NULL.
                    command.Parameters.AddWithValue(p.Name, p.GetValue(values) ?? DBNull.Value);
                }
            }
            return command;
        }

        public static List<T> Query<T>(string sql, object values = null, NpgsqlTransaction transaction = null) where T : new()
        {
            var rows = new List<T>();
            Run(transaction, connection =>
            {
                using (var command = Command(connection, transaction, sql, values))
                using (var reader = command.ExecuteReader())
                {
                    var properties = typeof(T).GetProperties().Where(p => p.CanWrite).ToList();
                    while (reader.Read())
                    {
                        var row = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Matched case-insensitively, so a lowercase PostgreSQL column such as
                            // actype_desc fills AcType_Desc; a column with no writable property of
                            // its name is ignored.
                            var p = properties.FirstOrDefault(x => string.Equals(x.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                            // A NULL column leaves the property at its default: null for strings,
                            // 0 for numbers, DateTime.MinValue for DateTime.
                            if (p == null || reader.IsDBNull(i)) continue;
                            // Convert.ChangeType can't target Nullable<T>, so an int? property is
                            // converted to int.
                            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                            p.SetValue(row, Convert.ChangeType(reader.GetValue(i), type));
                        }
                        rows.Add(row);
                    }
                }
            });
            return rows;
        }

        public static T Single<T>(string sql, object values = null, NpgsqlTransaction transaction = null) where T : new()
        {
            // Returns default(T), null for a class, when the query yields no row.
            return Query<T>(sql, values, transaction).FirstOrDefault();
        }

        public static object Scalar(string sql, object values = null, NpgsqlTransaction transaction = null)
        {
            object result = null;
            Run(transaction, connection =>
            {
                using (var command = Command(connection, transaction, sql, values))
                {
                    result = command.ExecuteScalar();
                }
            });
            // Both an empty result and a SQL NULL come back as null, so a caller such as
            // Approvals.Decide need test only for null.
            return result == DBNull.Value ? null : result;
        }

        public static int Execute(string sql, object values = null, NpgsqlTransaction transaction = null)
        {
            int count = 0;
            Run(transaction, connection =>
            {
                using (var command = Command(connection, transaction, sql, values))
                {
                    count = command.ExecuteNonQuery();
                }
            });
            return count;
        }

        /// <summary>Runs the work in one transaction, committed when it returns.</summary>
        public static TResult InTransaction<TResult>(Func<NpgsqlTransaction, TResult> work)
        {
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                // If work throws, Commit is skipped and disposing the uncommitted transaction
                // rolls it back; work must hand the transaction to each Db call for them to share
                // this connection.
                TResult result = work(transaction);
                transaction.Commit();
                return result;
            }
        }

        private static void Run(NpgsqlTransaction transaction, Action<NpgsqlConnection> work)
        {
            if (transaction != null)
            {
                work(transaction.Connection);
                return;
            }
            using (var connection = Open())
            {
                work(connection);
            }
        }
    }
}
