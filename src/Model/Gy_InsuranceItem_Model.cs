/*
 * Adds HMakeTime to ClsGy_Base_Model as a string, so no date parsing applies.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_InsuranceItem_Model  保险项目设置
    /// </summary>
    public class ClsGy_InsuranceItem_Model : ClsGy_Base_Model
    {
        #region Model

        public string HMakeTime { get; set; }

        #endregion Model
    }
}
