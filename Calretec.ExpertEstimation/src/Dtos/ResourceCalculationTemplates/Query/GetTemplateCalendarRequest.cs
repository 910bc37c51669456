/*
 * Request for the calendar of the resource calculation template identified by TemplateId.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetTemplateCalendarRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid TemplateId { get; set; }
    }
}
