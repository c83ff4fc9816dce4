
/*
 * A plain data class with an HInterID key and six string properties, with no logic.
 */
namespace Model
{
    /// <summary>
    ///ClsProduct_Base  费用单明细记录
    /// </summary>
    public class ClsProduct_Base
    {
        #region Model

        /// <summary>
        /// The only numeric property; it reads 0 until assigned.
        /// </summary>
        public long HInterID { get; set; }
        public string jixing { get; set; }
        public string kname { get; set; }
        public string pcolour { get; set; }
        public string pname { get; set; }
        public string ptuhao { get; set; }
        public string qita { get; set; }

        #endregion Model
    }
}
