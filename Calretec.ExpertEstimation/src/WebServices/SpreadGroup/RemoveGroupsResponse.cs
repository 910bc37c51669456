/*
 * Delete response for spread groups that adds re-insert models. These use field 1 with
 * OverwriteList, so a deserialized list replaces the empty default.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
    [ProtoContract]
    [DataContract]
    public class RemoveGroupsResponse : DeleteResponse
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<SpreadGroupReInsertModel> ReInsertModels { get; set; } = new List<SpreadGroupReInsertModel>();
    }
}
