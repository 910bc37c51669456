/*
 * Request with no members, so its serialized form is empty and the type alone selects the query.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract, DataContract]
public class GetResourceLookupsFromLinkedProjectsRequest : IRequest, IRequestResponse
{
}
