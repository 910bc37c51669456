/*
 * Asks for the define function metadata of the single matrix named by MatrixId. It has no other
 * filter.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetMatrixDefineFunctionMetadataRequest : IRequest, IRequestResponse
    {
        [DataMember, ProtoMember(1)]
        public Guid MatrixId { get; set; }
    }
}
