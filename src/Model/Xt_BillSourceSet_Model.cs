/*
 * Adds source-bill lookup settings to the shared ClsGy_Base_Model fields. These are a view name, a
 * key column, condition and order text, a report title and a source bill type, all held as
 * strings, plus one bool flag.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsXt_BillSourceSet_Model  源单设置
    /// </summary>
    public class ClsXt_BillSourceSet_Model : ClsGy_Base_Model
    {
        #region Model

        public string HCondtion { get; set; }
        public string HKeyCol { get; set; }
        public string HOrderSql { get; set; }
        public bool HRedBlueFlag { get; set; }
        public string HReportTitle { get; set; }
        public string HSourceBillType { get; set; }
        public string HSourceBillTypeName { get; set; }
        public string HViewName { get; set; }

        #endregion Model
    }
}
