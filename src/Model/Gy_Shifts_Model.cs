/*
 * Adds HBeginTimes and HEndTimes as strings plus a double HWorkTimes to ClsGy_Base_Model, and
 * nothing here computes HWorkTimes from the two strings.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Shifts_Model  班次设置
    /// </summary>
    public class ClsGy_Shifts_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBeginTimes { get; set; }
        public long HDeptID { get; set; }
        public string HEndTimes { get; set; }
        public double HWorkTimes { get; set; }

        #endregion Model
    }
}
