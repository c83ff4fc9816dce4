
/*
 * A plain data class of sixteen string properties, strm1 to strm16, with no logic and no key.
 */
namespace Model
{
    /// <summary>
    ///ClsProduct_material  费用单明细记录
    /// </summary>
    public class ClsProduct_material
    {
        #region Model

        public string strm1 { get; set; }
        /// <summary>
        /// The properties are listed in text sort order, so strm10 through strm16 sit between strm1
        /// and strm2 in the source.
        /// </summary>
        public string strm10 { get; set; }
        public string strm11 { get; set; }
        public string strm12 { get; set; }
        public string strm13 { get; set; }
        public string strm14 { get; set; }
        public string strm15 { get; set; }
        public string strm16 { get; set; }
        public string strm2 { get; set; }
        public string strm3 { get; set; }
        public string strm4 { get; set; }
        public string strm5 { get; set; }
        public string strm6 { get; set; }
        public string strm7 { get; set; }
        public string strm8 { get; set; }
        public string strm9 { get; set; }

        #endregion Model
    }
}
