using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to remove data from code allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveCodeAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the code set id containing the allocations to remove data.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        /// <summary>
        /// Gets or sets the codes to remove data from.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public List<Guid> CodesToRemove { get; set; } = new List<Guid>();
      
    }
}
