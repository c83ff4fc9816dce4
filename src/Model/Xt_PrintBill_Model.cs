/*
 * Extends ClsGy_Base_Model with one print record: the printed card's long id, the person who
 * printed it, the print type, and the print date kept as a string.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsXt_PrintBill_Model  打印记录表
    /// </summary>
    public class ClsXt_PrintBill_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCardID { get; set; }
        public string HPrintDate { get; set; }
        public string HPrintMan { get; set; }
        public string HPrintType { get; set; }

        #endregion Model
    }
}
