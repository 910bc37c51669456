/*
 * Carries an id and a new description for an update request.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class UpdateDescriptionRequestDto
    {
        /// <summary>
        /// The protected parameterless constructor still lets serializers and derived types create
        /// instances. Other code must use the two-argument constructor.
        /// </summary>
        protected UpdateDescriptionRequestDto()
        {

        }

        public UpdateDescriptionRequestDto(Guid id, string description)
        {
            Id = id;
            Description = description;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public string Description { get; set; }
    }
}
