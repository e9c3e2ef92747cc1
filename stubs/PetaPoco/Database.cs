/*
 * Stand-in for the PetaPoco micro-ORM (Server.PetaPoco), which no package registry serves here.
 * It holds only the members the business code calls, over ADO.NET's SqlClient: @0..@n in the SQL
 * are the positional arguments, sent as parameters (a parameter object as it is); result rows are mapped to the public
 * properties of T by column name (case-insensitive), or, for a plain type, from the first column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace Server.PetaPoco
{
    public class Database : IDisposable
    {
        private readonly SqlConnection _connection;
        private SqlTransaction _transaction;

        public Database(string connectionString)
        {
            _connection = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Kept for the callers, which all switch it off: the SQL is always sent as written.
        /// </summary>
        public bool EnableAutoSelect { get; set; }

        /// <summary>
        /// PetaPoco counts nested BeginTransaction calls and commits only at the outermost
        /// CompleteTransaction; this stub starts a new SqlTransaction on every call, and its
        /// CompleteTransaction commits at once.
        /// </summary>
        public void BeginTransaction()
        {
            Open();
            _transaction = _connection.BeginTransaction();
        }

        public void CompleteTransaction()
        {
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction = null;
            }
        }

        public void AbortTransaction()
        {
            if (_transaction != null)
            {
                SqlTransaction transaction = _transaction;
                _transaction = null;
                if (transaction.Connection != null)
                {
                    transaction.Rollback();
                }
            }
        }

        public int Execute(string sql, params object[] args)
        {
            using (SqlCommand cmd = CreateCommand(sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public List<T> Fetch<T>(string sql, params object[] args)
        {
            return Query<T>(sql, args).ToList();
        }

        /// <summary>
        /// Reads all rows into a list before returning, where PetaPoco's Query yields them lazily
        /// as the reader advances.
        /// </summary>
        public IEnumerable<T> Query<T>(string sql, params object[] args)
        {
            List<T> list = new List<T>();
            using (SqlCommand cmd = CreateCommand(sql, args))
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(Map<T>(reader));
                }
            }
            return list;
        }

        public T Single<T>(string sql, params object[] args)
        {
            return Query<T>(sql, args).Single();
        }

        public DataTable FillDataTable(string sql, params object[] args)
        {
            using (SqlCommand cmd = CreateCommand(sql, args))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public void Dispose()
        {
            AbortTransaction();
            _connection.Dispose();
        }

        /// <summary>
        /// Opens on first use and stays open until Dispose, while PetaPoco by default closes the
        /// shared connection after each call unless a transaction or KeepConnectionAlive holds it
        /// open.
        /// </summary>
        private void Open()
        {
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        private SqlCommand CreateCommand(string sql, object[] args)
        {
            Open();
            SqlCommand cmd = new SqlCommand(sql, _connection, _transaction);
            for (int i = 0; args != null && i < args.Length; i++)
            {
                IDbDataParameter given = args[i] as IDbDataParameter;
                if (given != null)
                {
                    // A parameter object (an output one, say) is sent as it is, under its position's name.
                    given.ParameterName = "@" + i;
                    cmd.Parameters.Add(given);
                }
                else
                {
                    cmd.Parameters.AddWithValue("@" + i, args[i] ?? DBNull.Value);
                }
            }
            return cmd;
        }

        private static T Map<T>(IDataRecord record)
        {
            Type type = typeof(T);
            if (type.IsValueType || type == typeof(string))
            {
                return (T)ChangeType(record.GetValue(0), type);
            }
            T item = Activator.CreateInstance<T>();
            for (int i = 0; i < record.FieldCount; i++)
            {
                PropertyInfo property = type.GetProperty(record.GetName(i),
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(item, ChangeType(record.GetValue(i), property.PropertyType), null);
                }
            }
            return item;
        }

        private static object ChangeType(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (target == typeof(string) && value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (target == typeof(bool) && value is string)
            {
                return ((string)value).Trim() == "1" || ((string)value).Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target);
        }
    }
}
