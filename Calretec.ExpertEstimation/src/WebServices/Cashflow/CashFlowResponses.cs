/*
 * Response contracts for cash-flow operations, each readable by both protobuf-net and
 * DataContractSerializer. Every class derives from ResponseBase, puts its payload at tag 1, and
 * overrides the error and info message lists at tags 1000 and 1001. The wide gap lets payload tags
 * grow upward from 1 without clashing with the message tags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Cashflow
{
    [ProtoContract, DataContract]
    public class UpdateActivityQuantitiesResponse : ResponseBase
    {
        /// <summary>
        /// The list starts empty rather than null. OverwriteList is not set, so protobuf-net
        /// appends decoded items to this existing instance. DataContractSerializer runs no
        /// initializers, so under it a missing member leaves the list null.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<UpdateQuantitiesRequestDtos> UpdateQuantitiesRequestDtos { get; set; } = new List<UpdateQuantitiesRequestDtos>();

        /// <summary>
        /// Tag numbers are the wire identity. Renumbering 1000 or 1001 means peers still using the
        /// old numbers can no longer read the message lists.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// The parameterless constructor lets protobuf-net build an instance before it fills the
        /// members.
        /// </summary>
        public UpdateActivityQuantitiesResponse()
        {

        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivitiesResponse : ResponseBase
    {
        [ProtoMember(1), DataMember]
        public List<UpdateActivityFieldsRequestDto> UpdateActivityFieldsRequestDtos { get; set; }
            = new List<UpdateActivityFieldsRequestDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }
                       = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
               = new List<ResponseMessage>();

        public UpdateActivitiesResponse()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class SetActiveScenarioResponse : ResponseBase
    {
        /// <summary>
        /// This holds the scenario that was active before the change. It stays Guid.Empty if the
        /// sender never assigns it.
        /// </summary>
        [ProtoMember(1), DataMember] public Guid OldActiveScenarioId { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }
                       = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
               = new List<ResponseMessage>();

        public SetActiveScenarioResponse()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class DuplicateScenarioResponse : ResponseBase
    {
        /// <summary>
        /// No initializer here, so the duplicated scenario is null unless it is set.
        /// </summary>
        [ProtoMember(1), DataMember] public CashFlowScenarioDto DuplicatedScenario { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }
                       = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
               = new List<ResponseMessage>();

        public DuplicateScenarioResponse()
        {
        }
    }
}
