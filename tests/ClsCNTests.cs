/*
 * Exercises ClsCN against the shared test database. A statement that fails inside a transaction
 * must put its error text in the ref string and throw, RollBack must undo the earlier insert, and
 * the same object must then run and commit a new transaction. RunProc and RunProcReturn with a ref
 * message are both checked to throw and to report the failing table name.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// ClsCN：事务中出错回滚、出错时返回信息并抛出
    /// </summary>
    [Collection("db")]
    public class ClsCNTests
    {
        /// <summary>
        /// Counts Xt_Log rows matching sWhere on a fresh ClsCN, so the result reflects what the
        /// transactions left in the table.
        /// </summary>
        static long Count(string sWhere)
        {
            return ClsPub.isLong(new ClsCN().RunProcReturn("select count(*) from Xt_Log where " + sWhere, "Xt_Log").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void FailingStatementInTransactionRollsTheInsertBack()
        {
            ClsCN oCn = new ClsCN();
            string sReturn = "";
            try
            {
                oCn.BeginTran();
                oCn.RunProc("insert into Xt_Log(HModule,HContent,HUser,HDate) values('CNTEST','回滚','u',getdate())", ref sReturn);
                // This count runs on the transaction's own object and sees the uncommitted insert,
                // so the later zero shows that the rollback removed it.
                Assert.Equal(1, ClsPub.isLong(oCn.RunProcReturn("select count(*) from Xt_Log where HModule='CNTEST'", "Xt_Log").Tables[0].Rows[0][0]));
                oCn.RunProc("insert into No_Such_Table(HItemID) values(1)", ref sReturn);
                oCn.Commit();
            }
            catch (Exception)
            {
                oCn.RollBack();
            }
            Assert.NotEqual("", sReturn);
            Assert.Equal(0, Count("HModule='CNTEST'"));

            // The same object is reused after RollBack, so a commit here shows the connection
            // still works.
            oCn.BeginTran();
            oCn.RunProc("insert into Xt_Log(HModule,HContent,HUser,HDate) values('CNTEST2','提交','u',getdate())");
            oCn.Commit();
            Assert.Equal(1, Count("HModule='CNTEST2'"));
        }

        [Fact]
        public void RunProcAndRunProcReturnPutTheErrorInTheMessageAndThrow()
        {
            ClsCN oCn = new ClsCN();
            string sReturn = "";
            Assert.ThrowsAny<Exception>(() => oCn.RunProc("update No_Such_Table set HName='x'", ref sReturn));
            Assert.Contains("No_Such_Table", sReturn);
            sReturn = "";
            Assert.ThrowsAny<Exception>(() => oCn.RunProcReturn("select * from No_Such_Table", "t", ref sReturn));
            Assert.Contains("No_Such_Table", sReturn);
        }
    }
}
