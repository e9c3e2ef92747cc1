/*
 * Bundles the inputs for printing a report: a title, template name, columns to show, data as a
 * DataTable or an object, ReportViewer ReportParameter values, the label for the totals row and a
 * cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Reporting.WinForms;

namespace Server.Model
{
    /// <summary>
    /// PDF打印实体类
    /// </summary>
    public class ReportParameterEntity 
    {
        private string _strname = string.Empty;
        private List<object> _listColumn = new List<object>();
        private string _templateName = string.Empty;
        /// <summary>
        /// Both data sources start null and can be set together; the class stores each and leaves
        /// any choice between them to the reader.
        /// </summary>
        private DataTable _dtdata;
        private object _objdata;
        /// <summary>
        /// Null until assigned, unlike ListColumn, which starts as an empty list.
        /// </summary>
        private ReportParameter[] _rptParam;
        /// <summary>
        /// Defaults to the label 合计: for the totals row; callers may replace it.
        /// </summary>
        private string _totColName = "合计:";//可修整"合计:"
        /// <summary>
        /// Starts false; the class only stores the flag and acts on it nowhere.
        /// </summary>
        private bool _isCancel = false;
        /// <summary>
        /// 报表名称(用于打印页的标题)
        /// </summary>
        public string ReportName
        {
            get { return _strname; }
            set { _strname = value; }
        }
        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }
        /// <summary>
        /// 要显示的DataGridView的列集合
        /// </summary>
        public List<object> ListColumn
        {
            get { return _listColumn; }
            set { _listColumn = value; }
        }
        /// <summary>
        /// 数据源,优先级DataTable>Object
        /// </summary>
        public DataTable DataSource
        {
            get { return _dtdata; }
            set { _dtdata = value; }
        }
        public object ObjData
        {
            get { return _objdata; }
            set { _objdata = value; }
        }
        /// <summary>
        /// 报表参数
        /// </summary>
        public ReportParameter[] ReportParams
        {
            get { return _rptParam; }
            set { _rptParam = value; }
        }
        /// <summary>
        /// 打印报表汇总合计列名称（默认为“合计:”，可调整）
        /// </summary>
        public string TotColName
        {
            get { return _totColName; }
            set { _totColName = value; }
        }

        public bool IsCancel
        {
            get
            {
                return _isCancel;
            }
            set
            {
                _isCancel = value;
            }
        }
    }
}
