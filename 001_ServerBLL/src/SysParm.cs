using Server.PetaPoco;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Server.Common;
using Server.Model;

namespace Server.BLL
{
    /// <summary>
    /// Table :t_sys_param
    /// </summary>
    [Serializable]
    [DataContract]
    public class SysParm
    {
    }
}
