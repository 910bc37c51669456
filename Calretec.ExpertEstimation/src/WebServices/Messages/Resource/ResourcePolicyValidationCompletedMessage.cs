/*
 * Project-scoped message carrying the results of a resource policy validation as a list of result
 * DTOs.
 */
using Calretec.ExpertEstimation.WebServices.Resource;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourcePolicyValidationCompletedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<ResourcePolicyValidationResultDto> ValidationResultDtos { get; private set; } = new List<ResourcePolicyValidationResultDto>();

        public ResourcePolicyValidationCompletedMessage()
            : base(Guid.Empty)
        { }

        public ResourcePolicyValidationCompletedMessage(Guid projectId, IEnumerable<ResourcePolicyValidationResultDto> validationResultDtos)
            : base(projectId)
        {
            // Copies the input into a new list, so a lazily evaluated sequence runs once here and
            // the caller's collection is not shared; null input throws ArgumentNullException.
            ValidationResultDtos = new List<ResourcePolicyValidationResultDto>(validationResultDtos);
        }
    }
}
