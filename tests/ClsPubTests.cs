using System;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    public class ClsPubTests
    {
        [Fact]
        public void ConversionsTurnNullEmptyAndBadInputIntoDefaults()
        {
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
    }
}
