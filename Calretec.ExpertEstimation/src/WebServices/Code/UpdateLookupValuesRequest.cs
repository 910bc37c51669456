using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to update a code lookup value.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateLookupValuesRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the request containing a list of codes to update with their new lookup values.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateCodeLookupValueRequestDto> Requests { get; set; } = new List<UpdateCodeLookupValueRequestDto>();
    }
}
