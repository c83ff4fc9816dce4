
/*
 * A stand-alone bag of seven properties, not based on ClsGy_Base_Model. HDataType and HType are
 * free strings, and HDisplayNo, HLength and HSno are longs, with no checks on any of them.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_SelfEntry  工资单
    /// </summary>
    public class ClsGy_SelfEntry
    {
        #region Model

        public string HCaption { get; set; }
        public string HDataType { get; set; }
        public long HDisplayNo { get; set; }
        public long HLength { get; set; }
        public string HSQLColumnName { get; set; }
        public long HSno { get; set; }
        public string HType { get; set; }

        #endregion Model
    }
}
