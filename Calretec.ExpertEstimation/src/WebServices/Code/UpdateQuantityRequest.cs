using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;
using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to update a code quantity.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateQuantityRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the request containing a list of codes to update with their new quantities.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateCodeQuantityRequestDto> Requests { get; set; } = new List<UpdateCodeQuantityRequestDto>();    
    }
}
