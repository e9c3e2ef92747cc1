/*
 * Collects what a report print needs: the sheet type, report file name, header, content and
 * parameter value maps, columns to leave out or show, and the SQL text for the detail rows. It is
 * a passive container; every default comes from field initializers, and nothing checks that the
 * pieces fit together.
 */
using System.Collections.Generic;

namespace Server.Model
{
    /// <summary>
    /// 报表打印要传的参数
    /// </summary>
    public class PrintInitData
    {
        public PrintInitData()
        {
        }
        /// <summary>
        /// Left unset, the type is NONE, since that member is 0.
        /// </summary>
        private PrintSheetTypeEnum _printSheetType;
        /// <summary>
        /// 类型
        /// </summary>
        public PrintSheetTypeEnum PrintSheetType
        {
            get { return _printSheetType; }
            set { _printSheetType = value; }
        }
        private string _printReportFileName = string.Empty;
        /// <summary>
        /// （销售出仓）报表名称 如：SheetSOPrint
        /// </summary>
        public string PrintReportFileName
        {
            get { return _printReportFileName; }
            set { _printReportFileName = value; }
        }
        /// <summary>
        /// The three dictionaries start empty so callers can add to them at once; a setter replaces
        /// the instance, and a null passed in is returned as is.
        /// </summary>
        private Dictionary<string, object> _headTitlePrintParmaters = new Dictionary<string, object>();
        /// <summary>
        /// 表头传给报表的参数
        /// </summary>
        public Dictionary<string, object> HeadTitlePrintParmaters
        {
            get { return _headTitlePrintParmaters; }
            set { _headTitlePrintParmaters = value; }
        }        
        private Dictionary<string, object> _contentItemParamters = new Dictionary<string, object>();
        /// <summary>
        /// 内容传给报表的参数
        /// </summary>
        public Dictionary<string, object> ContentItemParamters
        {
            get { return _contentItemParamters; }
            set { _contentItemParamters = value; }
        }
        /// <summary>
        /// No initializer: this list, like DgvCols, stays null until assigned, so readers must
        /// check before iterating.
        /// </summary>
        private List<string> _exceptedDisplayColumns;

        public List<string> ExceptedDisplayColumns
        {
            get { return _exceptedDisplayColumns; }
            set { _exceptedDisplayColumns = value; }
        }
        private Dictionary<string, object> _paramterValues = new Dictionary<string, object>();
        /// <summary>
        /// 报表打印参数值
        /// </summary>
        public Dictionary<string, object> ParamterValues
        {
            get { return _paramterValues; }
            set { _paramterValues = value; }
        }
        private List<object> _dgvColumnHeaders;
        /// <summary>
        /// 参数列头
        /// </summary>
        public List<object> DgvCols
        {
            get { return _dgvColumnHeaders; }
            set { _dgvColumnHeaders = value; }
        }

        /// <summary>
        /// Held only as text; nothing in this class runs or validates it.
        /// </summary>
        private string _querySql = string.Empty;
        /// <summary>
        /// 查询表体详情数据
        /// </summary>
        public string QuerySql
        {
            get { return _querySql; }
            set { _querySql = value; }
        }
   }
    }
