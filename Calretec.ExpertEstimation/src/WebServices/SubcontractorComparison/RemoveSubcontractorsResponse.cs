/*
 * Returns SubcontractorReinsertModel entries for the removed subcontractors, together with the
 * inherited error and info message lists. These models carry the data a later reinsert needs.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{

    [DataContract]
    [ProtoContract]
    public class RemoveSubcontractorsResponse : ResponseBase
    {
        /// <summary>
        /// RemovedSubcontractors defaults to an empty array, not null. It uses tag 1 without
        /// OverwriteList, unlike the item-id arrays in the sibling responses.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public SubcontractorReinsertModel[] RemovedSubcontractors { get; set; } = Array.Empty<SubcontractorReinsertModel>();
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
