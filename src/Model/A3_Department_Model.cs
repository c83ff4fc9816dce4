using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Department_Model  部门设置
    /// </summary>
    public class ClsA3_Department_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
