// Stand-in for the SimpleSQL plug-in, written for this project: a SimpleSQLManager component over the
// sqlite-net-pcl package, on a database file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
    /// <summary>
    /// Marks the primary key column of a table row class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    public class SimpleSQLManager : MonoBehaviour
    {
        public const string DatabaseFileName = "game.db";

        private readonly object _lock = new object();
        private SQLiteConnection _connection;

        private SQLiteConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    _connection = new SQLiteConnection(Path.Combine(Application.persistentDataPath, DatabaseFileName));
                }
                return _connection;
            }
        }

        /// <summary>
        /// Creates the table with the primary key that SimpleSQL's [PrimaryKey] marks; sqlite-net only
        /// honours its own attribute, so the statement is written here.
        /// </summary>
        public void CreateTable<T>()
        {
            var columns = Columns(typeof(T)).Select(property =>
                "\"" + property.Name + "\" " + ColumnType(property.PropertyType) +
                (property.IsDefined(typeof(PrimaryKeyAttribute), true) ? " PRIMARY KEY NOT NULL" : string.Empty));
            Execute("CREATE TABLE IF NOT EXISTS \"" + typeof(T).Name + "\" (" + string.Join(", ", columns) + ");");
        }

        public IEnumerable<T> Table<T>() where T : new()
        {
            lock (_lock)
            {
                return Connection.Table<T>().ToList();
            }
        }

        public int Execute(string sql, params object[] args)
        {
            lock (_lock)
            {
                return Connection.Execute(sql, args);
            }
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.CanRead && property.CanWrite);
        }

        private static string ColumnType(Type type)
        {
            if (type == typeof(string))
            {
                return "varchar";
            }
            if (type == typeof(float) || type == typeof(double))
            {
                return "float";
            }
            return "bigint";
        }
    }
}
