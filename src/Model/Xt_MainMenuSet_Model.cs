/*
 * Extends ClsGy_Base_Model with two independent bool flags, HSelFlag and HShowFlag, for a
 * main-menu entry.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsXt_MainMenuSet_Model  主菜单设置
    /// </summary>
    public class ClsXt_MainMenuSet_Model : ClsGy_Base_Model
    {
        #region Model

        public bool HSelFlag { get; set; }
        public bool HShowFlag { get; set; }

        #endregion Model
    }
}
