using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Server.Common;
using Server.Model;
using Server.PetaPoco;
namespace Server.BLL
{
    /// <summary>
    /// 零售单流水
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetFlowNo 
    {

    }
}
