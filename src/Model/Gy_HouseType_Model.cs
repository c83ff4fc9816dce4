/*
 * Adds HArea as a double, allowing fractional values and defaulting to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_HouseType_Model  户型设置
    /// </summary>
    public class ClsGy_HouseType_Model : ClsGy_Base_Model
    {
        #region Model

        public double HArea { get; set; }

        #endregion Model
    }
}
