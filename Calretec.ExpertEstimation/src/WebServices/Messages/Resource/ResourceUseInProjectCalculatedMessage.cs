/*
 * Carries the results of a resource-use calculation for a project, as a list of per-resource DTOs
 * built from the array given to the constructor.
 */
using Calretec.ExpertEstimation.Dtos.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUseInProjectCalculatedMessage : ProjectScopedMessage
    {
        public ResourceUseInProjectCalculatedMessage()
        : base(Guid.Empty)
        { }

        public ResourceUseInProjectCalculatedMessage(Guid projectId, ResourceUseInProjectDto[] resourceResults)
        : base(projectId)
        {
            // ToList copies the array into a new list, so the caller can reuse the array. A null
            // array throws ArgumentNullException.
            ResourceResults = resourceResults.ToList();
        }

        /// <summary>
        /// Starts empty and can only be assigned by the constructor or a serializer. OverwriteList
        /// replaces the default list when reading.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<ResourceUseInProjectDto> ResourceResults { get; private set; } = new List<ResourceUseInProjectDto>();
    }
}
