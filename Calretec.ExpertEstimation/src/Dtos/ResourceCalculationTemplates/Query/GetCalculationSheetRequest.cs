/*
 * Request for the resource calculation sheet of the template identified by TemplateId.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetCalculationSheetRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid TemplateId { get; set; }
    }
}
