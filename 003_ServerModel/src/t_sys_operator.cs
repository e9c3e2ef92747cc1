/*
 * Describes a system operator, with login, branch, permission and discount settings, as a data
 * contract. Every property is a DataMember, so oper_pw and confirm_pw are written, in whatever
 * form they are held, whenever an operator record is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model

{
    [DataContract]
    [Serializable]
    public class t_sys_operator
    {
        public t_sys_operator()
        {

        }


        [DataMember]
        public string oper_id
        {
            get;
            set;
        }

        [DataMember]
        public string oper_name
        {
            get;
            set;
        }

        [DataMember]
        public string oper_pw
        {
            get;
            set;
        }

        [DataMember]
        public string oper_type
        {
            get;
            set;
        }

        /// <summary>
        /// last_time is kept as text, so no date parsing or validation happens here.
        /// </summary>
        [DataMember]
        public string last_time
        {
            get;
            set;
        }

        /// <summary>
        /// output_rate, limit_discount and save_discount are non-nullable decimals, so a record
        /// sent without them reads 0 and an unset value cannot be told apart from 0.
        /// </summary>
        [DataMember]
        public decimal output_rate
        {
            get;
            set;
        }

        [DataMember]
        public string branch_no
        {
            get;
            set;
        }

        /// <summary>
        /// The grant fields data_grant, cash_grant, price_grant and grant_type are plain strings;
        /// this class applies no check to their values.
        /// </summary>
        [DataMember]
        public string data_grant
        {
            get;
            set;
        }

        [DataMember]
        public string confirm_pw
        {
            get;
            set;
        }

        [DataMember]
        public string cash_grant
        {
            get;
            set;
        }

        [DataMember]
        public decimal limit_discount
        {
            get;
            set;
        }

        [DataMember]
        public decimal save_discount
        {
            get;
            set;
        }

        [DataMember]
        public string contral_center
        {
            get;
            set;
        }

        [DataMember]
        public string price_grant
        {
            get;
            set;
        }

        [DataMember]
        public string group_id
        {
            get;
            set;
        }

        [DataMember]
        public string oper_flag
        {
            get;
            set;
        }

        [DataMember]
        public string charge
        {
            get;
            set;
        }

        [DataMember]
        public string area_manager
        {
            get;
            set;
        }

        [DataMember]
        public string grant_type
        {
            get;
            set;
        }
    }
}
