// Stand-in for the SimpleSQL Unity plug-in: only the types and members this project calls,
// handed on to sqlite-net (sqlite-net-pcl). Not the plug-in.
//
// Where the databases are:
// * The working database is the file Application.persistentDataPath + "/" + workingName, the path SQLManager
//   computes (SQLManager.cs:41). It is opened on first use.
// * When it does not exist it is made from the shipped database named by databaseFile: the FOLDER of one shipped
//   database, e.g. "Database/IOS" (a relative path is taken from AppContext.BaseDirectory, the folder of the
//   executable). The rule:
//     1. run schema.sql from the PARENT folder of databaseFile (Database/schema.sql: one schema for every product);
//     2. for every file <Table>.json in databaseFile's folder, insert its rows into table <Table>. The file is
//        {"columns":["id",...],"rows":[[1,...],...]}; values are bound as parameters (JSON true/false as 1/0).
//   The database is built under a temporary name and moved into place once complete. It is made again when a file
//   of the shipped databases is newer than the working database.
//
// Mapping: sqlite-net only honours its own PrimaryKey/AutoIncrement attribute types, so every mapped type is
// registered with CreateFlags.ImplicitPK (the property named id is the key; SimpleSQL.PrimaryKey is only accepted
// there) plus CreateFlags.AutoIncPK when that property carries SimpleSQL.AutoIncrement. SimpleSQL.Ignore derives
// from sqlite-net's IgnoreAttribute, which sqlite-net honours directly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
    /// <summary>The member is not a column. Unlike sqlite-net's own, it may also sit on fields.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }

    /// <summary>The member is the table's primary key (the stand-in accepts it only on a property named id).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>The primary key is given by the database on insert.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AutoIncrementAttribute : Attribute
    {
    }

    /// <summary>The database component: a working SQLite database made, when missing, from the shipped one.</summary>
    public class SimpleSQLManager : MonoBehaviour
    {
        /// <summary>File name of the working database inside Application.persistentDataPath.</summary>
        public string workingName;

        /// <summary>Folder of the shipped database (e.g. "Database/IOS"), relative to the executable's folder or absolute.</summary>
        public string databaseFile;

        static readonly Dictionary<Type, CreateFlags> mappingFlags = new Dictionary<Type, CreateFlags>();

        SQLiteConnection connection;
        string connectionPath;

        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            SQLiteConnection db = Connection();
            Map(db, typeof(T));
            return db.Query<T>(sql, args);
        }

        /// <summary>
        /// The first row of the result as a T, or default when there is none (recordExists false). A scalar T (a
        /// number, string, bool, enum...) is the first column of the first row; any other T is mapped from the row.
        /// </summary>
        public T QueryFirstRecord<T>(out bool recordExists, string sql, params object[] args)
        {
            SQLiteConnection db = Connection();
            if (IsScalar(typeof(T)))
            {
                List<T> values = db.QueryScalars<T>(sql, args);
                recordExists = values.Count > 0;
                return recordExists ? values[0] : default;
            }

            List<object> rows = db.Query(Map(db, typeof(T)), sql, args);
            recordExists = rows.Count > 0;
            return recordExists ? (T)rows[0] : default;
        }

        /// <summary>Runs a statement that returns no rows; the number of rows it changed.</summary>
        public int Execute(string sql, params object[] args)
        {
            return Connection().Execute(sql, args);
        }

        /// <summary>Inserts obj into the table of its type; the number of rows added.</summary>
        public int Insert(object obj)
        {
            if (obj == null) return 0;
            SQLiteConnection db = Connection();
            Map(db, obj.GetType());
            return db.Insert(obj);
        }

        /// <summary>Updates the row of obj (found by its id) in the table of its type; the number of rows changed.</summary>
        public int UpdateTable(object obj)
        {
            if (obj == null) return 0;
            SQLiteConnection db = Connection();
            Map(db, obj.GetType());
            return db.Update(obj);
        }

        /// <summary>Updates the row of obj in the table of type (obj may be of a derived type).</summary>
        public int UpdateTable(object obj, Type type)
        {
            if (obj == null) return 0;
            SQLiteConnection db = Connection();
            Map(db, type);
            return db.Update(obj, type);
        }

        // Opens the working database, making it first when it is missing. Reopens when the path has changed
        // (persistentDataPath or workingName set to something else).
        SQLiteConnection Connection()
        {
            if (string.IsNullOrEmpty(workingName))
            {
                throw new InvalidOperationException("SimpleSQLManager.workingName is not set.");
            }
            string path = Application.persistentDataPath + "/" + workingName;
            if (connection != null && connectionPath == path) return connection;

            if (connection != null) connection.Dispose();
            connection = null;

            if (!File.Exists(path) || ShippedIsNewer(path)) BuildWorkingDatabase(path);
            connection = new SQLiteConnection(path);
            connectionPath = path;
            return connection;
        }

        // A shipped database changed since the working one was made from it: the working one is made again.
        bool ShippedIsNewer(string path)
        {
            string folder = Path.GetFullPath(databaseFile ?? string.Empty, AppContext.BaseDirectory);
            if (string.IsNullOrEmpty(databaseFile) || !Directory.Exists(folder)) return false;
            DateTime made = File.GetLastWriteTimeUtc(path);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(folder)), "*", SearchOption.AllDirectories))
            {
                if (File.GetLastWriteTimeUtc(file) > made) return true;
            }
            return false;
        }

        void BuildWorkingDatabase(string path)
        {
            if (string.IsNullOrEmpty(databaseFile))
            {
                throw new InvalidOperationException("SimpleSQLManager.databaseFile is not set, and no working database exists at " + path + ".");
            }
            string folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(databaseFile, AppContext.BaseDirectory));
            if (!Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("Shipped database folder not found: " + folder);
            }
            string schemaPath = Path.Combine(Path.GetDirectoryName(folder), "schema.sql");
            string schema = File.ReadAllText(schemaPath, Encoding.UTF8);

            string temp = path + ".building";
            File.Delete(temp);
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(temp))
                {
                    int rc = SQLitePCL.raw.sqlite3_exec(db.Handle, schema, out string error);
                    if (rc != SQLitePCL.raw.SQLITE_OK)
                    {
                        throw new InvalidDataException(schemaPath + ": " + error);
                    }

                    string[] tableFiles = Directory.GetFiles(folder, "*.json");
                    Array.Sort(tableFiles, StringComparer.Ordinal);
                    db.RunInTransaction(() =>
                    {
                        foreach (string file in tableFiles) InsertTableFile(db, file);
                    });
                }
                File.Move(temp, path, true);
            }
            catch
            {
                File.Delete(temp);
                throw;
            }
        }

        // Inserts the rows of one <Table>.json. Table and column names are checked against the schema before they
        // are written into the statement; the values are bound.
        static void InsertTableFile(SQLiteConnection db, string file)
        {
            string table = Path.GetFileNameWithoutExtension(file);
            List<SQLiteConnection.ColumnInfo> tableColumns = db.GetTableInfo(table);
            if (tableColumns.Count == 0)
            {
                throw new InvalidDataException(file + ": the schema has no table " + table + ".");
            }

            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file, Encoding.UTF8)))
            {
                JsonElement root = doc.RootElement;
                List<string> columns = new List<string>();
                foreach (JsonElement c in root.GetProperty("columns").EnumerateArray())
                {
                    string name = TableColumn(tableColumns, c.GetString());
                    if (name == null)
                    {
                        throw new InvalidDataException(file + ": table " + table + " has no column " + c.GetString() + ".");
                    }
                    if (columns.Contains(name))
                    {
                        throw new InvalidDataException(file + ": column " + name + " is listed twice.");
                    }
                    columns.Add(name);
                }

                StringBuilder sql = new StringBuilder("INSERT INTO ").Append(QuoteName(table)).Append(" (");
                for (int i = 0; i < columns.Count; i++) sql.Append(i == 0 ? "" : ", ").Append(QuoteName(columns[i]));
                sql.Append(") VALUES (");
                for (int i = 0; i < columns.Count; i++) sql.Append(i == 0 ? "?" : ", ?");
                sql.Append(')');
                string insert = sql.ToString();

                int rowNumber = 0;
                foreach (JsonElement row in root.GetProperty("rows").EnumerateArray())
                {
                    rowNumber++;
                    if (row.GetArrayLength() != columns.Count)
                    {
                        throw new InvalidDataException(file + ": row " + rowNumber + " has " + row.GetArrayLength() + " values for " + columns.Count + " columns.");
                    }
                    object[] values = new object[columns.Count];
                    int i = 0;
                    foreach (JsonElement v in row.EnumerateArray()) values[i++] = JsonValue(v, file, rowNumber);
                    db.Execute(insert, values);
                }
            }
        }

        static string TableColumn(List<SQLiteConnection.ColumnInfo> tableColumns, string name)
        {
            foreach (SQLiteConnection.ColumnInfo c in tableColumns)
            {
                if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c.Name;
            }
            return null;
        }

        static string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        static object JsonValue(JsonElement v, string file, int rowNumber)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.String: return v.GetString();
                case JsonValueKind.Number: return v.TryGetInt64(out long l) ? l : (object)v.GetDouble();
                case JsonValueKind.True: return 1L;
                case JsonValueKind.False: return 0L;
                case JsonValueKind.Null: return null;
                default: throw new InvalidDataException(file + ": row " + rowNumber + " holds a " + v.ValueKind + "; only strings, numbers, true/false and null are values.");
            }
        }

        static bool IsScalar(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[]);
        }

        // Registers the mapping of t with the flags that stand for SimpleSQL's key attributes (see the top of the file).
        static TableMapping Map(SQLiteConnection db, Type t)
        {
            CreateFlags flags;
            lock (mappingFlags)
            {
                if (!mappingFlags.TryGetValue(t, out flags))
                {
                    flags = CreateFlags.ImplicitPK;
                    foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        bool isId = string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase);
                        if (p.IsDefined(typeof(PrimaryKeyAttribute), true) && !isId)
                        {
                            throw new NotSupportedException(t.Name + "." + p.Name + ": the SimpleSQL stand-in supports a primary key only on a property named id.");
                        }
                        if (isId && p.IsDefined(typeof(AutoIncrementAttribute), true)) flags |= CreateFlags.AutoIncPK;
                    }
                    mappingFlags[t] = flags;
                }
            }
            return db.GetMapping(t, flags);
        }
    }
}
