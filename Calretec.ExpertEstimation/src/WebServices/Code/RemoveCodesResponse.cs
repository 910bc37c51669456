using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents the response to a request to delete codes from a code set.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveCodesResponse : DeleteResponse
    {
        /// <summary>
        /// Gets or sets the models to re-insert.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<Calretec.ExpertEstimation.Dtos.Codes.CodeDto> ReInsertModels { get; set; } = new List<CodeDto>();
    }
}
