/*
 * Fieldless request whose type alone asks for the folders of linked projects.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetFoldersFromLinkedProjectsRequest : IRequest, IRequestResponse
    {
    }
}
