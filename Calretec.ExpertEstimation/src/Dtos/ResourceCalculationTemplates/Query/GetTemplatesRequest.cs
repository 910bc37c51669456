/*
 * Fieldless request whose type alone selects the template query, so it serializes to an empty
 * message.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [ProtoContract, DataContract]
    public class GetTemplatesRequest : IRequest, IRequestResponse
    {
    }
}
