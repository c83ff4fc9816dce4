using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Repair_Model  维修项目设置
    /// </summary>
    public class ClsGy_Repair_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
