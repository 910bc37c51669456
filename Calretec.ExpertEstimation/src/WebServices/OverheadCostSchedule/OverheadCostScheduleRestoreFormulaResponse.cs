/*
 * Serializable response for a formula restore, holding only the base error and info lists,
 * re-declared under tags 1000 and 1001 and starting as empty lists.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Dtos;

    using ProtoBuf;

    using Shared;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleRestoreFormulaResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
