/*
 * Request and response shapes that a server exchanges with its clients for sheet editing and
 * saving, supplier/customer lookup, presale saving, price-change sheets and dynamic report
 * columns. Requests and responses come in pairs. PiSheetEditRequest names a sheet by number,
 * transaction and branch, and PiSheetEditResponse returns master and detail rows for it.
 * PiSheetSaveRequest sends those rows back with the sheet number and a device id, and
 * PiSheetSaveResponse answers with a master record, a message and an item number. On classes
 * marked [DataContract], only the members marked [DataMember] are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Server.Model.items_talrorex; 

namespace Server.Model
{
    /// <summary>
    /// There is no [DataContract] on this class, so DataContractSerializer treats it as a plain
    /// type and serializes its public read/write properties regardless of the [DataMember] marks.
    /// PmSupcustinfoRequest and YsdSaveRequest are built the same way.
    /// </summary>
    public class PiSheetEditRequest
    {
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string trans_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PiSheetEditResponse
    {
        [DataMember]
        public List<t_pm_sheet_master> Master { get; set; }
        [DataMember]
        public List<t_pm_sheet_detail> Detail { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PiSheetSaveRequest
    {
        [DataMember]
        public t_pm_sheet_master Master { get; set; }
        [DataMember]
        public List<t_pm_sheet_detail> Detail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string iPadUid { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PiSheetSaveResponse
    {
        [DataMember]
        public t_pm_sheet_master Master { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public string item_no { get; set; }
    }
    public class PmSupcustinfoRequest
    {
        [DataMember]
        public string tran_no { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PmSupcustinfoResponse
    {
        [DataMember]
        public List<t_bd_supcust_info> master { get; set; }
    }
    public class YsdSaveRequest
    {
        /// <summary>
        /// 预售单表头
        /// </summary>
        [DataMember]
        public List<t_rm_saleflow> detail { get; set; }
        [DataMember]
        public string iPadUid { get; set; }

    }
    [Serializable]
    [DataContract]
    public class PriceEffectApproveResponse
    {
        [DataMember]
        public List<t_pc_price_flow_master> master { get; set; }
        [DataMember]
        public string message { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PriceEffectApproveRequest
    {
        /// <summary>
        /// This has the same shape as PriceEffectRequest but without iPadUid, so an approval
        /// carries no device identifier.
        /// </summary>
        [DataMember]
        public t_pc_price_flow_master master { get; set; }
        [DataMember]
        public List<t_pc_price_flow_detail> detail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PriceEffectRequest
    {
        [DataMember]
        public t_pc_price_flow_master master { get; set; }
        [DataMember]
        public List<t_pc_price_flow_detail> detail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string iPadUid { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PriceEffectResponse
    {
        [DataMember]
        public t_pc_price_flow_master master { get; set; }
        [DataMember]
        public string message { get; set; }
    }
    /// <summary>
    /// Describes one output column of a dynamically built report. ReportQueryResponse&lt;T&gt;
    /// sends a list of these beside the row data so the client can lay out its grid. width and
    /// thousandth are strings, so the client has to parse them into a size and a flag.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportColumns
    {
        /// <summary>
        /// 动态生成报表的rowid（A，B，C）
        /// </summary>
        [DataMember]
        public int rowId { get; set; }
        /// <summary>
        /// 对应的实体类属性名字
        /// </summary>
        [DataMember]
        public string code { get; set; }
        /// <summary>
        /// 列显示的标题格
        /// </summary>
        [DataMember]
        public string title { get; set; }
        /// <summary>
        /// 列宽度
        /// </summary>
        [DataMember]
        public string width { get; set; }
        /// <summary>
        /// 列对齐（left,center,right）
        /// </summary>
        [DataMember]
        public string align { get; set; }
        /// <summary>
        /// 是否千分制
        /// </summary>
        [DataMember]
        public string thousandth { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        [DataMember]
        public string datatype { get; set; }
    }

}
