/*
 * Request with no fields: its type alone selects the resource calculation sheet function list.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetResourceCalculationSheetFunctionsRequest : IRequest, IRequestResponse
    {
    }
}
