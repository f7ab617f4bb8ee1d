/*
 * Wraps System.Data.SQLite access to one database file. The constructor only stores a connection
 * string made by prepending a fixed prefix to the file path. Each instance method opens its own
 * connection, runs the given SQL and disposes the connection before returning; the exception is
 * ExecuteReader, whose connection stays open until the returned reader is closed. The static
 * CreateDB works without an instance: it creates the file if missing and runs two fixed table
 * statements. Password use is optional in most methods and unconditional in CreateDB and
 * ExecuteNonQuery2.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using MelveTor.Model;
using CalsaRo.Model;

namespace SyveVan.HelperClass
{
    /// <summary>
    /// 数据访问辅助器类
    /// </summary>
    public class SQLiteDBHelper
    {

        /// <summary>
        /// 连接字符串
        /// </summary>
        private string connectionString = string.Empty;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="dbPath">数据库文件路径,全路径</param>
        public SQLiteDBHelper(string dbPath)
        {
            // No connection is opened here, so a bad path only surfaces on the first call that
            // opens one.
            this.connectionString = Ao.pV.znn( 5782) + dbPath;
        }
        /// <summary>
        /// 创建数据库文件
        /// </summary>
        /// <param name="dbPath">文件路径</param>
        public static void CreateDB(string dbPath)
        {
            // An existing file is kept, but the table statements below still run against it on
            // every call, so calling this again on an existing file works only if those statements
            // do not fail when the tables already exist.
            if (!System.IO.File.Exists(dbPath))
            {
                SQLiteConnection.CreateFile(dbPath);
            }
            using (SQLiteConnection conn = new SQLiteConnection(Ao.pV.znn( 5782) + dbPath)) {
                // SetPassword has to come before Open, because the password is applied when the
                // connection opens.
                conn.SetPassword(Ao.pV.znn( 5810));
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    #region 初始化表结构
                    //软件日志
                    cmd.CommandText = Ao.pV.znn( 5872);
                    cmd.ExecuteNonQuery();
                    //实时商情监控
                    cmd.CommandText = Ao.pV.znn( 5934);
                    cmd.ExecuteNonQuery();
                    #endregion
                }
            }
        }
        /// <summary>
        /// 执行查询，返回一个数据表对象
        /// </summary>
        /// <param name="sql">SQL查询内容</param>
        /// <returns>数据表对象</returns>
        public DataTable ExecuteDataTable(string sql, SQLiteParameter[] parameters,bool usePwd=false)
        {
            DataTable dt;
            // The adapter's Fill opens the connection itself when it is closed and closes it again
            // afterwards, so no explicit Open is needed.
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                if (usePwd) conn.SetPassword(Ao.pV.znn( 5810));
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    if (parameters != null) cmd.Parameters.AddRange(parameters);
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                     dt = new DataTable();
                    da.Fill(dt);
                }
            }
            return dt;
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public  int ExecuteNonQuery(string sql, SQLiteParameter[] parameters, bool usePwd = false)
        {
            int rowsCount = 0;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                if (usePwd) conn.SetPassword(Ao.pV.znn( 5810));
                conn.Open();
                // If the statement throws, Commit is skipped, and disposing the uncommitted
                // transaction rolls it back, so a failed statement leaves no partial changes.
                using (System.Data.Common.DbTransaction tran = conn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = sql;
                        if (parameters != null) cmd.Parameters.AddRange(parameters);
                        rowsCount = cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
            }
            return rowsCount;
        }

        /// <summary>
        /// Runs every entry of sqlt.ES in order on one connection and one transaction, and returns
        /// the summed affected-row counts; entries affecting 2, 0 and 3 rows return 5. If any entry
        /// throws, Commit is skipped, so no entry's changes persist.
        /// </summary>
        public int ExecuteNonQuery2(SQLTModel sqlt)
        {
            int rowsCount = 0;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.SetPassword(Ao.pV.znn( 5810));
                conn.Open();
                using (System.Data.Common.DbTransaction tran = conn.BeginTransaction())
                {
                    foreach (SM item in sqlt.ES)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(conn))
                        {
                            cmd.CommandText = item.SQLS;
                            // A new command per entry gives each entry its own parameter
                            // collection, so parameters from one entry do not carry over into the
                            // next.
                            if (item.SP != null) cmd.Parameters.AddRange(item.SP.ToArray());
                            rowsCount += cmd.ExecuteNonQuery();
                        }

                    }
                    tran.Commit();
                }
            }
            return rowsCount;
        }

        /// <summary>
        /// 执行查询，返回记录集
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns></returns>
        public SQLiteDataReader ExecuteReader(string sql, SQLiteParameter[] parameters,bool usePwd = false)
        {
            // The connection is not in a using block because the reader returned below needs it to
            // stay open after this method returns.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            if (usePwd) conn.SetPassword(Ao.pV.znn( 5810));
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            if (parameters != null) cmd.Parameters.AddRange(parameters);
            try
            {
                conn.Open();
                // CloseConnection makes closing the returned reader also close the connection, so
                // callers must dispose the reader to release it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // On failure no reader exists to own these objects, so they are disposed here
                // before the exception is rethrown.
                cmd.Dispose();
                conn.Dispose();
                throw;
            }
        }

        public object ExecuteScalar(string sql, SQLiteParameter[] parameters, bool usePwd = false)
        {
            object val = 0;
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException(Ao.pV.znn( 5968));
            }
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                if (usePwd) connection.SetPassword(Ao.pV.znn( 5810));
                SQLiteTransaction trans = null;
                SQLiteCommand cmd = new SQLiteCommand(sql, connection);
                // With needTrans true, PrepareCommand opens the connection and assigns trans, so
                // trans is non-null when Commit or Rollback runs below.
                PrepareCommand(cmd, connection, ref trans, true, cmd.CommandType, cmd.CommandText, parameters);
                try
                {
                    // ExecuteScalar yields the first column of the first row, or null when the
                    // query returns no rows; either value replaces the initial 0.
                    val = cmd.ExecuteScalar();
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    throw ex;
                }
            }
            return val;
        }

        /// <summary>
        /// Prepares the command.
        /// </summary>
        /// <param name="cmd">The cmd.</param>
        /// <param name="conn">The conn.</param>
        /// <param name="trans">The trans.</param>
        /// <param name="needTrans">if set to <c>true</c> [need trans].</param>
        /// <param name="cmdType">Type of the cmd.</param>
        /// <param name="cmdText">The cmd text.</param>
        /// <param name="cmdParms">The cmd parms.</param>
        private static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, ref SQLiteTransaction trans, bool needTrans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // Opening only when not already open lets callers pass either an open or a closed
            // connection.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (needTrans)
            {
                // The transaction is handed back through trans so the caller can commit or roll
                // back; when needTrans is false, trans keeps the value the caller passed in.
                trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                cmd.Transaction = trans;
            }
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                foreach (SQLiteParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// 获取数据库架构
        /// </summary>
        /// <returns></returns>
        public DataTable GetSchema(bool usePwd = false)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                if (usePwd) conn.SetPassword(Ao.pV.znn( 5810));
                conn.Open();
                // The returned DataTable is filled in memory, so it stays usable after the
                // connection is closed and disposed.
                DataTable dtTables = conn.GetSchema(Ao.pV.znn( 6004));
                conn.Close();
                return dtTables;
            }
        }
    }
}
