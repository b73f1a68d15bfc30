// Stands in for the product's SQL Server database: a SQLite file, made from the schema, the functions and the sample content when missing.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Opens the database of the stand-in.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// Opens the SQLite database file; when it is missing, creates it from Database/WrenchDrive.sql,
        /// Functions.sql and SampleData.sql beside the running program.
        /// </summary>
        public static IDbConnection Open(string databaseFile)
        {
            bool isNew = !File.Exists(databaseFile);
            var connection = new SqliteConnection("Data Source=" + databaseFile);
            connection.Open();
            if (!isNew)
                return connection;
            try
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string script in new[] { Path.Combine(dir, "Database", "WrenchDrive.sql"), Path.Combine(dir, "Functions.sql"), Path.Combine(dir, "SampleData.sql") })
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = File.ReadAllText(script);
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
                return connection;
            }
            catch
            {
                connection.Dispose();
                File.Delete(databaseFile);
                throw;
            }
        }
    }
}
