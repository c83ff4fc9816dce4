using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_RepairCheck_Model  维修验收项目设置
    /// </summary>
    public class ClsGy_RepairCheck_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
