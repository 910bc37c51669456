using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to update a code description.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDescriptionsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the request containing a list of codes to update with their new descriptions.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateCodeDescriptionRequestDto> Requests { get; set; } = new List<UpdateCodeDescriptionRequestDto>();
    }
}
