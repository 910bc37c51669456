/*
 * Answers a matrix template update with messages only. It overrides the ErrorMessages and
 * InfoMessages members inherited from Shared.ResponseBase and adds no result data.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Like the other responses here, it tags the error list 1000 and the info list 1001. Both
    /// lists are created empty, so they are present even when no message is added.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplatesResponse : Shared.ResponseBase
    {

        /// <inheritdoc cref="Shared.ResponseBase.ErrorMessages"/>
        [ProtoMember(1000)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();

        /// <inheritdoc cref="Shared.ResponseBase.InfoMessages"/>
        [ProtoMember(1001)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();
    }
}
