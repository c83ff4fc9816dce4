
/*
 * A plain data class of fourteen string properties, strg1 to strg14, with no logic and no key.
 */
namespace Model
{
    /// <summary>
    ///ClsProduct_gyjd  费用单明细记录
    /// </summary>
    public class ClsProduct_gyjd
    {
        #region Model

        public string strg1 { get; set; }
        /// <summary>
        /// The properties are listed in text sort order, so strg10 through strg14 sit between strg1
        /// and strg2 in the source.
        /// </summary>
        public string strg10 { get; set; }
        public string strg11 { get; set; }
        public string strg12 { get; set; }
        public string strg13 { get; set; }
        public string strg14 { get; set; }
        public string strg2 { get; set; }
        public string strg3 { get; set; }
        public string strg4 { get; set; }
        public string strg5 { get; set; }
        public string strg6 { get; set; }
        public string strg7 { get; set; }
        public string strg8 { get; set; }
        public string strg9 { get; set; }

        #endregion Model
    }
}
