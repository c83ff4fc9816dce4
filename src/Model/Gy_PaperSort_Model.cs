using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_PaperSort_Model  证件类别设置
    /// </summary>
    public class ClsGy_PaperSort_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
