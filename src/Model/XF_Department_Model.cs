using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsXF_Department_Model  部门设置
    /// </summary>
    public class ClsXF_Department_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
