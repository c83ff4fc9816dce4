/*
 * Checks the ClsPub converters and its database-backed helpers. Bad or empty input never throws
 * and yields 0, false, an empty string or 1900-01-01. Numbers, flags and dates are read in the
 * shapes the database returns them. The database tests run in the db collection, so the bill
 * counters advance without other tests interleaving.
 */
using System;
using Pub_Class;
using SQLHelper;
using Xunit;

namespace DAL.Tests
{
    public class ClsPubTests
    {
        [Fact]
        public void ConversionsTurnNullEmptyAndBadInputIntoDefaults()
        {
            // Null, DBNull, empty, blank and non-numeric text all fall to the same default in each
            // converter.
            foreach (object o in new object[] { null, DBNull.Value, "", "  ", "abc" })
            {
                Assert.Equal(0L, ClsPub.isLong(o));
                Assert.Equal(0d, ClsPub.isDoule(o));
                Assert.False(ClsPub.isBool(o));
                Assert.Equal(new DateTime(1900, 1, 1), ClsPub.isDate(o));
            }
            Assert.Equal("", ClsPub.isStrNull(null));
            Assert.Equal("", ClsPub.isStrNull(DBNull.Value));
        }

        [Fact]
        public void ConversionsReadNumbersBooleansAndDatesAsTheDatabaseGivesThem()
        {
            Assert.Equal(12L, ClsPub.isLong(" 12 "));
            // 2.6m becomes 3, so isLong rounds rather than truncates.
            Assert.Equal(3L, ClsPub.isLong(2.6m));
            Assert.Equal(1.25, ClsPub.isDoule("1.25"));
            Assert.Equal(7, ClsPub.isInt(7L));
            Assert.Equal("ab", ClsPub.isStrNull(" ab "));
            foreach (object o in new object[] { "1", "true", "True", true, 1, 1L })
                Assert.True(ClsPub.isBool(o));
            foreach (object o in new object[] { "0", "false", false, 0 })
                Assert.False(ClsPub.isBool(o));
            Assert.True(ClsPub.GridToBool("1"));
            Assert.Equal(new DateTime(2026, 3, 4), ClsPub.isDate("2026-03-04"));
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), ClsPub.isDate(new DateTime(2026, 3, 4, 5, 6, 7)));
            Assert.Equal("1", ClsPub.BoolToString(true));
            Assert.Equal("0", ClsPub.BoolToString(false));
        }
    }

    /// <summary>
    /// ClsPub 中用数据库的部分：单据内码、单据号、服务器日期、日志
    /// </summary>
    [Collection("db")]
    public class ClsPubDbTests
    {
        [Fact]
        public void BillIdsNeverRepeatAcrossBillTypesAndCodesAdvanceOnlyWhenTaken()
        {
            string sReturn = "";
            // Bill IDs come from one counter shared by all bill types: T901, then T902, then T901
            // again yield n, n+1 and n+2.
            long lngFirst = ClsPub.CreateBillID("T901", ref sReturn);
            Assert.Equal(lngFirst + 1, ClsPub.CreateBillID("T902", ref sReturn));
            Assert.Equal(lngFirst + 2, ClsPub.CreateBillID("T901", ref sReturn));

            // With false, CreateBillCode only reads the next code. With true, it returns that same
            // code and then advances, so the following call gets a new code that still starts with
            // the bill type.
            string sPeek = ClsPub.CreateBillCode("T903", ref sReturn, false);
            Assert.Equal(sPeek, ClsPub.CreateBillCode("T903", ref sReturn, false));
            Assert.Equal(sPeek, ClsPub.CreateBillCode("T903", ref sReturn, true));
            string sNext = ClsPub.CreateBillCode("T903", ref sReturn, true);
            Assert.NotEqual(sPeek, sNext);
            Assert.StartsWith("T903", sNext);
        }

        [Fact]
        public void ServerDateAndLogComeFromTheDatabase()
        {
            // The 25-hour window only checks that the server returns a parseable date within about
            // a day of the local clock.
            Assert.True(Math.Abs((DateTime.Parse(ClsPub.GetServerDate()) - DateTime.Now).TotalHours) < 25);
            ClsPub.Add_Log("测试模块", "删除了 'A01'", "张三");
            // The doubled quote in this literal matches stored content containing 'A01' in single
            // quotes, so the row is found only if Add_Log stored the quoted text unchanged.
            Assert.Equal(1L, ClsPub.isLong(new ClsCN().RunProcReturn("select count(*) from Xt_Log where HModule='测试模块' and HContent='删除了 ''A01''' and HUser='张三'", "Xt_Log").Tables[0].Rows[0][0]));
        }
    }
}
