using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 盘点单请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetApproveRequest
    {
        [DataMember]
        public t_im_check_init master { get; set; }
        [DataMember]
        public List<t_im_check_sum> detail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
    }
    /// <summary>
    /// 盘点单回复类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetApproveResponse
    {
        /// <summary>
        /// 返回的主表信息
        /// </summary>
        [DataMember]
        public t_im_check_init master { get; set; }
        /// <summary>
        /// 返回的请求结果"Success":成功，"Faile":失败
        /// </summary>
        [DataMember]
        public string result { get; set; }
    }
    /// <summary>
    /// 调整单删除请求参数类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetDelRequest
    {
        /// <summary>
        /// 上传的单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
    }
    /// <summary>
    /// 调整单删除回复类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetDelResponse
    {
        /// <summary>
        /// 返回的请求结果"Success":成功，"Faile":失败
        /// </summary>
        [DataMember]
        public string result { get; set; }
        /// <summary>
        /// 返回的结果内容
        /// </summary>
        [DataMember]
        public string message { get; set; }
    }
    /// <summary>
    /// 盘点保存调整单请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSaveRequest
    {
        [DataMember]
        public t_im_check_master master { get; set; }
        [DataMember]
        public List<t_im_check_detail> detail { get; set; }
        /// <summary>
        /// 调整单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// 请求单据的iPad的唯一标识
        /// </summary>
        [DataMember]
        public string iPadUid { get; set; }
    }
    /// <summary>
    /// 盘点保存调整单回复类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSaveResponse
    {
        /// <summary>
        /// 返回的主表信息
        /// </summary>
        [DataMember]
        public t_im_check_master master { get; set; }
        /// <summary>
        /// 返回的请求结果"Success":成功，"Faile":失败
        /// </summary>
        [DataMember]
        public string message { get; set; }
    }
    /// <summary>
    /// 调整单查询全部请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSelRequest
    {
        /// <summary>
        /// 经办人
        /// </summary>
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
        /// <summary>
        /// 验收单范围:"DPS":当前配送中心，"Store":当前门店，"All":所有
        /// </summary>
        [DataMember]
        public string trans_no { get; set; }
        /// <summary>
        /// 查询起始位置
        /// </summary>
        [DataMember]
        public Int32 Index { get; set; }
        /// <summary>
        /// 查询每页记录数
        /// </summary>
        [DataMember]
        public Int32 Size { get; set; }
    }
    /// <summary>
    /// 调整单查询单张请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSelRequestSingle
    {
        /// <summary>
        /// 盘点单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
    }
    /// <summary>
    /// 调整单查询回复
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSelResponse
    {
        /// <summary>
        /// 盘点单列表请求的返回结果
        /// </summary>
        [DataMember]
        public List<t_im_check_master> master { get; set; }
        /// <summary>
        /// 返回的结果信息
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
    /// <summary>
    /// 验收单查询单张请求回复类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class CrSheetSelResponseSingle
    {
        /// <summary>
        /// 验收单列表请求的返回结果
        /// </summary>
        [DataMember]
        public t_im_check_master master { get; set; }
        [DataMember]
        public List<t_im_check_detail> detail { get; set; }
    }
    /// <summary>
    /// 盘点保存盘点单请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSaveRequest
    {
        [DataMember]
        public t_im_check_init master { get; set; }
        [DataMember]
        public string iPadUid { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSaveRequestSingle
    {
        [DataMember]
        public t_im_check_init master { get; set; }
        [DataMember]
        public List<t_im_check_sum> detail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
    }
    /// <summary>
    /// 盘点保存盘点单回复类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSaveResponse
    {
        /// <summary>
        /// 返回的主表信息
        /// </summary>
        [DataMember]
        public t_im_check_init master { get; set; }
        /// <summary>
        /// 返回的请求结果"Success":成功，"Faile":失败
        /// </summary>
        [DataMember]
        public string message { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSaveResponseSingle
    {
        /// <summary>
        /// 返回的主表信息
        /// </summary>
        [DataMember]
        public t_im_check_init master { get; set; }
        /// <summary>
        /// 返回的请求结果"Success":成功，"Faile":失败
        /// </summary>
        [DataMember]
        public string result { get; set; }
    }
    /// <summary>
    /// 盘点单查询全部请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSelRequest
    {
        /// <summary>
        /// 经办人
        /// </summary>
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
        /// <summary>
        /// 验收单范围:"DPS":当前配送中心，"Store":当前门店，"All":所有
        /// </summary>
        [DataMember]
        public string trans_no { get; set; }
        /// <summary>
        /// 查询起始位置
        /// </summary>
        [DataMember]
        public Int32 Index { get; set; }
        /// <summary>
        /// 查询每页记录数
        /// </summary>
        [DataMember]
        public Int32 Size { get; set; }
        /// <summary>
        /// 审核范围:'Y':已审核，'N':未审核, null:全部
        /// </summary>
        [DataMember]
        public string approveflag { get; set; }
        /// <summary>
        /// 盘点方式"PB"=普通盘点,"LPB"= 略盘点,"ZK_PB """ = 电子秤密盘点
        /// </summary>
        [DataMember]
        public string type_id { get; set; }
    }
    /// <summary>
    /// 盘点单查询单张请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSelRequestSingle
    {
        /// <summary>
        /// 盘点单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
    }
    /// <summary>
    /// 盘点单查询回复
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSelResponse
    {
        /// <summary>
        /// 盘点单列表请求的返回结果
        /// </summary>
        [DataMember]
        public List<t_im_check_init> master { get; set; }
        /// <summary>
        /// 返回的结果信息
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class PdSheetSelResponseSingle
    {
        [DataMember]
        public t_im_check_init master { get; set; }
        [DataMember]
        public List<t_im_check_sum> detail { get; set; }
    }

    /// <summary>
    /// 盘点单明细表（盘点单明细表）
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_im_check_detail
    {
        public t_im_check_detail()
        {
        }

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string flow_id { get; set; }
        /// <summary>
        /// 盘点单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
        /// <summary>
        /// 盘点日期
        /// </summary>
        [DataMember]
        public string check_date { get; set; }
        /// <summary>
        /// 商品成本
        /// </summary>
        [DataMember]
        public decimal in_price { get; set; }
        /// <summary>
        /// 商品零售价
        /// </summary>
        [DataMember]
        public decimal sale_price { get; set; }
        /// <summary>
        /// 盘点数量
        /// </summary>
        [DataMember]
        public decimal real_qty { get; set; }
        /// <summary>
        /// 复点数量
        /// </summary>
        [DataMember]
        public decimal recheck_qty { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string memo { get; set; }
        /// <summary>
        /// 备用字段1
        /// </summary>
        [DataMember]
        public string other1 { get; set; }
        /// <summary>
        /// 备用字段2
        /// </summary>
        [DataMember]
        public string other2 { get; set; }
        /// <summary>
        /// 备用字段3
        /// </summary>
        [DataMember]
        public decimal other3 { get; set; }
        /// <summary>
        /// 备用字段4
        /// </summary>
        [DataMember]
        public decimal other4 { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string item_name { get; set; }
        /// <summary>
        /// 物料规格
        /// </summary>
        [DataMember]
        public string item_size { get; set; }
        /// <summary>
        /// 物料单位
        /// </summary>
        [DataMember]
        public string unit_no { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        [DataMember]
        public decimal stock_qty { get; set; }
    }
    /// <summary>
    /// 盘点主表
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_im_check_init
    {
        #region Public Properties

        /// <summary>
        /// 盘点单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// 盘点日期
        /// </summary>
        [DataMember]
        public string oper_date { get; set; }
        /// <summary>
        /// 盘点范围 GD固定库存,QJ其他
        /// </summary>
        [DataMember]
        public string oper_range { get; set; }
        [DataMember]
        public string oper_range_name { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string branch_name { get; set; }
        /// <summary>
        /// 盘点类别 PD盘点,SP算盘
        /// </summary>
        [DataMember]
        public string check_cls { get; set; }
        /// <summary>
        /// 经办人
        /// </summary>
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// 确认人
        /// </summary>
        [DataMember]
        public string confirm_man { get; set; }
        /// <summary>
        /// 要求完成日期
        /// </summary>
        [DataMember]
        public string work_date { get; set; }
        /// <summary>
        /// 审核状态 [000(录入)、001(审核通过)、002(审核未通过)、003(取消审核)]
        /// </summary>
        [DataMember]
        public string approve_flag { get; set; }
        /// <summary>
        /// 盘点开始时间
        /// </summary>
        [DataMember]
        public string start_time { get; set; }
        /// <summary>
        /// 盘点结束时间
        /// </summary>
        [DataMember]
        public string end_time { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string memo { get; set; }
        /// <summary>
        /// 备用字段1
        /// </summary>
        [DataMember]
        public string other1 { get; set; }
        /// <summary>
        /// 备用字段2
        /// </summary>
        [DataMember]
        public string other2 { get; set; }
        /// <summary>
        /// 备用字段3
        /// </summary>
        [DataMember]
        public decimal other3 { get; set; }
        /// <summary>
        /// 盘点总金额
        /// </summary>
        [DataMember]
        public decimal sheet_amt { get; set; }
        /// <summary>
        /// 门店已上传标志
        /// </summary>
        [DataMember]
        public string branch_flag { get; set; }
        /// <summary>
        /// 公司已接受标志
        /// </summary>
        [DataMember]
        public string com_flag { get; set; }
        /// <summary>
        /// 备用字段4
        /// </summary>
        [DataMember]
        public decimal num1 { get; set; }
        /// <summary>
        /// 备用字段5
        /// </summary>
        [DataMember]
        public decimal num2 { get; set; }
        #endregion


    }
    /// <summary>
    /// 盘点单附加模型（盘点单主表的附加模型）
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_im_check_master : t_im_check_init
    {
        #region Public Properties
        /// <summary>
        /// 盘点单的唯一标识
        /// </summary>
        [DataMember]
        public string check_no { get; set; }
        /// <summary>
        /// 交易类型 06验收单 07调整单 08盘点单
        /// </summary>
        [DataMember]
        public string trans_no { get; set; }
        /// <summary>
        /// 重复处理标志
        /// </summary>
        [DataMember]
        public string dup_process { get; set; }
        /// <summary>
        /// 门店部门
        /// </summary>
        [DataMember]
        public string dept_id { get; set; }
        /// <summary>
        /// 保留字段
        /// </summary>
        [DataMember]
        public decimal other4 { get; set; }
        /// <summary>
        /// 门店货位编码
        /// </summary>
        [DataMember]
        public string shelf_no { get; set; }
        #endregion
    }

    /// <summary>
    /// 盘点单附加模型（盘点单明细表的附加模型）
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_im_check_sum : t_im_check_detail
    {
        #region Public Properties

        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
        /// <summary>
        /// 盘点数量
        /// </summary>
        [DataMember]
        public decimal check_qty { get; set; }
        /// <summary>
        /// 备用库存
        /// </summary>
        [DataMember]
        public decimal balance_qty { get; set; }
        /// <summary>
        /// 数据处理状态
        /// </summary>
        [DataMember]
        public string process_status { get; set; }////0表示小库存商品，无需预盘处理 1表示预盘，小库存商品需首先盘点零头 2表示预盘完成，正式置盘 -1非正常状态
        #endregion
    }
}
