/*
 * Declares two request/response pairs. The first fetches system parameters by branch and POS,
 * answered as id/setValue string pairs. The second fetches a cashier report over a time span,
 * answered as a Head text and a Content text. All members are strings, so any parsing happens in
 * the caller.
 */
using System;
using System.Runtime.Serialization;
namespace Server.Model
{
    #region  XML取值信息
    [Serializable]
    [DataContract]
    public class SysParmRequest
    {
        [DataMember]
        public string BranchNo
        {
            get;
            set;
        }
        [DataMember]
        public string PosId
        {
            get;
            set;
        }
    }
    /// <summary>
    ///功能：XML取值信息返回消息类 
    /// </summary>
    [Serializable]
    [DataContract]
    public class SysParmResponse
    {

        /// <summary>
        /// One key/value pair per object. setValue is text, so numeric or boolean settings must be
        /// parsed by whoever reads them.
        /// </summary>
        [DataMember]
        public string id
        {
            get;
            set;
        }

        [DataMember]
        public string setValue
        {
            get;
            set;
        }
    }
    #endregion
    [Serializable]
    [DataContract]
    public partial class CashReportRequest
    {
        /// <summary>
        /// Declared partial, so other declarations of the same class in this assembly and namespace
        /// can add members.
        /// </summary>
        [DataMember]
        public string CashierNo
        {
            get;
            set;
        }

        /// <summary>
        /// The time bounds are strings, so their format and parsing are left to the handler.
        /// </summary>
        [DataMember]
        public string BeginTime
        {
            get;
            set;
        }

        [DataMember]
        public string EndTime
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public partial class CashReportResponse
    {
        [DataMember]
        public string Head
        {
            get;
            set;
        }
        [DataMember]
        public string Content
        {
            get;
            set;
        }
    }
}
