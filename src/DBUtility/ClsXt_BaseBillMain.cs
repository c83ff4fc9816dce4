/*
 * Bill-header base with one writable long property, HInterID.
 */
using System;

namespace DBUtility
{
    /// <summary>
    /// 单据表头公共字段
    /// </summary>
    public class ClsXt_BaseBillMain
    {
        public long HInterID { get; set; }
    }
}
