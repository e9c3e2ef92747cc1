/*
 * Describes a registered tablet device and fixes its identity: two records are equal whenever
 * their iPadUid strings match, whatever the other fields hold, so collections find or drop a
 * device by uid alone. Only [Serializable] is applied, so there is no DataContract member list.
 */
using System;

namespace Server.Model
{
    [Serializable]
    public class t_evmetor_register_info : ICloneable
    {

        #region ICloneable 成员

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        private string _iPadUid;
        private string _iPadName;
        private string _devType;
        private string _operId;
        private DateTime? _lastDate;
        private string _hasRight;

        public t_evmetor_register_info()
        {
        }

        /// <summary>
        /// Fills the five stored values and leaves the right flag null, so hasRightBool reads false
        /// until it is set.
        /// </summary>
        public t_evmetor_register_info(string iPadUid, string iPadName, string devType, string operId, DateTime? lastDate)
        {
            this.iPadUid = iPadUid;
            this.iPadName = iPadName;
            this.devType = devType;
            this.operId = operId;
            this.lastDate = lastDate;
        }

        /// <summary>
        /// 记录该设备数据有没有权限，此字段不用保存到本地
        /// </summary>
        public string HasRight
        {
            get { return _hasRight; }
            set { _hasRight = value; }
        }

        /// <summary>
        /// 记录该设备数据有没有权限，此字段不用保存到本地
        /// </summary>
        public bool hasRightBool
        {
            // Reads true only for the exact, case-sensitive "Y"; null, "y" or any other text gives
            // false. The setter writes only "Y" or "N" into the same field that HasRight exposes.
            get { return "Y".Equals(_hasRight); }
            set { _hasRight = value ? "Y" : "N"; }
        }

        /// <summary>
        /// iPad机的uid
        /// </summary>
        public string iPadUid
        {
            get { return _iPadUid; }
            set { _iPadUid = value; }
        }

        /// <summary>
        /// iPad机存的名称
        /// </summary>
        public string iPadName
        {
            get { return _iPadName; }
            set { _iPadName = value; }
        }

        /// <summary>
        /// 设备类型iPad系列、联想平板系列
        /// </summary>
        public string devType
        {
            get { return _devType; }
            set { _devType = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime? lastDate
        {
            get { return _lastDate; }
            set { _lastDate = value; }
        }

        /// <summary>
        /// Compares iPadUid with ordinal string equality, so two records with null uids count as
        /// equal; a null argument or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            t_evmetor_register_info another = obj as t_evmetor_register_info;
            if (another != null)
            {
                if (another.iPadUid == this.iPadUid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes only iPadUid, with 0 for null, to stay consistent with Equals; changing iPadUid
        /// while the record is in a hash set leaves it under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.iPadUid == null ? 0 : this.iPadUid.GetHashCode();
        }
    }
}
