/*
 * A thin SqlClient wrapper in which every command goes through Run. Outside a transaction, Run
 * opens and disposes a private connection for that one command. Between BeginTran and Commit or
 * RollBack, Run reuses the single open transaction connection. The connection string is looked up
 * by name from configuration on every access. Because RunProc and every RunProcReturn overload
 * share Run, transaction joining and connection disposal are handled in one place.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Pub_Class
{
    /// <summary>
    /// 数据库访问基类：连接串取自调用程序 .config 的 connectionStrings（或 appSettings）中与连接名同名的一项；
    /// 事务打开期间，所有命令都在该事务中执行
    /// </summary>
    public class ClsSqlHelper
    {
        /// <summary>
        /// sConnName is the configuration key; the parameterless constructor uses "ClsCN".
        /// </summary>
        private readonly string sConnName;
        /// <summary>
        /// oTranConn and oTran are set together by BeginTran and cleared together by CloseTran. Run
        /// treats a non-null oTranConn as "inside a transaction".
        /// </summary>
        private SqlConnection oTranConn;
        private SqlTransaction oTran;

        public ClsSqlHelper() : this("ClsCN") { }

        public ClsSqlHelper(string sName)
        {
            sConnName = sName;
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString
        {
            get
            {
                ConnectionStringSettings oSet = ConfigurationManager.ConnectionStrings[sConnName];
                // An entry in connectionStrings wins over appSettings. A name missing from both,
                // or mapped to empty text, throws rather than returning null.
                string sConn = oSet != null ? oSet.ConnectionString : ConfigurationManager.AppSettings[sConnName];
                if (string.IsNullOrEmpty(sConn))
                    throw new ConfigurationErrorsException("配置文件中没有连接串：" + sConnName);
                return sConn;
            }
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public void BeginTran()
        {
            // A transaction still open is rolled back and its connection disposed before a new one
            // starts, so a second BeginTran discards earlier uncommitted work.
            RollBack();
            oTranConn = new SqlConnection(ConnectionString);
            oTranConn.Open();
            oTran = oTranConn.BeginTransaction();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void Commit()
        {
            if (oTran != null) oTran.Commit();
            CloseTran();
        }

        /// <summary>
        /// 回滚事务（没有事务时什么也不做）
        /// </summary>
        public void RollBack()
        {
            try
            {
                // A finished SqlTransaction has a null Connection, so the rollback is skipped in
                // that case. The finally still disposes the connection even if Rollback throws.
                if (oTran != null && oTran.Connection != null) oTran.Rollback();
            }
            finally
            {
                CloseTran();
            }
        }

        /// <summary>
        /// 关闭连接（未提交的事务随之回滚）
        /// </summary>
        public void CnClose()
        {
            RollBack();
        }

        /// <summary>
        /// 释放连接
        /// </summary>
        public void CnDispose()
        {
            RollBack();
        }

        private void CloseTran()
        {
            // Disposing the connection ends it, and nulling both fields sends later commands back
            // to private connections.
            if (oTranConn != null) oTranConn.Dispose();
            oTran = null;
            oTranConn = null;
        }

        private T Run<T>(string sSQL, SqlParameter[] oParams, Func<SqlCommand, T> oFun)
        {
            // Inside a transaction, the command runs on the shared connection with oTran attached.
            // Otherwise it gets a new connection that the finally disposes, so oFun must read all
            // results before returning.
            SqlConnection oConn = oTranConn ?? new SqlConnection(ConnectionString);
            try
            {
                if (oConn.State != ConnectionState.Open) oConn.Open();
                using (SqlCommand oCmd = new SqlCommand(sSQL, oConn, oTran))
                {
                    if (oParams != null) oCmd.Parameters.AddRange(oParams);
                    T oResult = oFun(oCmd);
                    // Clearing detaches the SqlParameter objects, because a parameter can belong
                    // to only one collection. Without this, passing the same array to another
                    // command would throw.
                    oCmd.Parameters.Clear();
                    return oResult;
                }
            }
            finally
            {
                if (oConn != oTranConn) oConn.Dispose();
            }
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public bool RunProc(string sSQL)
        {
            // The affected-row count is discarded, so the method returns true or throws.
            Run(sSQL, null, oCmd => oCmd.ExecuteNonQuery());
            return true;
        }

        /// <summary>
        /// 执行SQL语句，出错时把错误信息放入 sReturn 并抛出异常
        /// </summary>
        public bool RunProc(string sSQL, ref string sReturn)
        {
            try
            {
                return RunProc(sSQL);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw;
            }
        }

        /// <summary>
        /// 执行SQL语句并返回数据集
        /// </summary>
        public DataSet RunProcReturn(string sSQL, string sTable)
        {
            return RunProcReturn(sSQL, null, sTable);
        }

        /// <summary>
        /// 执行SQL语句并返回数据集，出错时把错误信息放入 sReturn 并抛出异常
        /// </summary>
        public DataSet RunProcReturn(string sSQL, string sTable, ref string sReturn)
        {
            try
            {
                return RunProcReturn(sSQL, sTable);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw;
            }
        }

        /// <summary>
        /// 执行带参数的SQL语句并返回数据集
        /// </summary>
        public DataSet RunProcReturn(string sSQL, SqlParameter[] oParams, string sTable)
        {
            return Run(sSQL, oParams, oCmd =>
            {
                DataSet oDs = new DataSet();
                // Fill names the result table sTable, so callers can read it as oDs.Tables[sTable]
                // or Tables[0].
                new SqlDataAdapter(oCmd).Fill(oDs, sTable);
                return oDs;
            });
        }

        /// <summary>
        /// 生成输入参数
        /// </summary>
        public SqlParameter MakeInParam(string sName, SqlDbType oType, int iSize, object oValue)
        {
            SqlParameter oParam = new SqlParameter(sName, oType, iSize);
            // null is replaced by DBNull.Value because ADO.NET does not send a parameter whose
            // Value is null, and the server then reports it as missing.
            oParam.Value = oValue ?? DBNull.Value;
            return oParam;
        }
    }
}
