
/*
 * Pairs HInterID and HEntryID with a caption, a column name and an object-typed HValue, so value
 * types are boxed and readers must cast them back.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_SelfEntryValue  工资单
    /// </summary>
    public class ClsGy_SelfEntryValue
    {
        #region Model

        public string HCaption { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public string HSQLColumnName { get; set; }
        public object HValue { get; set; }

        #endregion Model
    }
}
