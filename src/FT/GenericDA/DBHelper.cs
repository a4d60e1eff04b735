/*
 * Each public method opens a new connection through CreateCommand, runs one statement and disposes
 * the connection, command and any reader before returning, so no connection is shared between
 * calls.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace FT.GenericDA
{
    /// <summary>
    /// Data access for the business classes: a SQLite connection from a connection string, SQL whose
    /// "?" markers take the given values in order, and a DataTable back.
    /// </summary>
    public static class DBHelper
    {
        public static DataTable GetDataTable(string strConString, string strSql, params object[] arrValues)
        {
            DataTable dataTable = new DataTable();
            using (SqliteConnection conn = new SqliteConnection(strConString))
            using (SqliteCommand cmd = CreateCommand(conn, strSql, arrValues))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                // Load reads every row before the reader and connection are disposed, so the
                // returned table stays usable afterwards.
                dataTable.Load(reader);
            }
            return dataTable;
        }

        public static int ExecuteNonQuery(string strConString, string strSql, params object[] arrValues)
        {
            using (SqliteConnection conn = new SqliteConnection(strConString))
            using (SqliteCommand cmd = CreateCommand(conn, strSql, arrValues))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string strSql, object[] arrValues)
        {
            conn.Open();
            SqliteCommand cmd = new SqliteCommand(strSql, conn);
            // The parameters have no names and fill the "?" markers by position, so each marker
            // needs its own value: GetStockView passes iExchange twice for "? = 0 OR ExchangeId =
            // ?".
            foreach (object value in arrValues)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = value });
            }
            return cmd;
        }
    }
}
