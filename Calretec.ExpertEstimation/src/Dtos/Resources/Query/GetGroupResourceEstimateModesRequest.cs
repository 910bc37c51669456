/*
 * Request naming the resources whose group estimate modes are wanted.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetGroupResourceEstimateModesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Empty by default. OverwriteList replaces it with the received names.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public List<string> ResourceNames { get; set; } = new List<string>();
    }
}
