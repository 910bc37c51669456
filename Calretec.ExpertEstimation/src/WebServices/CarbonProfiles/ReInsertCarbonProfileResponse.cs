using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// The ids of the carbon profiles that were reinserted or pasted. After a paste it also holds
    /// the earlier values of the profiles the paste overwrote, so the paste can be undone.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReInsertCarbonProfileResponse : ResponseBase
    {
        // ReSharper disable once UnusedMember.Local
        private ReInsertCarbonProfileResponse()
        {
        }

        public ReInsertCarbonProfileResponse(Guid[] ids)
            : this(ids, Array.Empty<CarbonProfileClipboardModel>())
        {
        }

        public ReInsertCarbonProfileResponse(Guid[] ids, CarbonProfileClipboardModel[] updateExistingCarbonProfiles)
        {
            Ids = ids ?? Array.Empty<Guid>();
            UpdateExistingCarbonProfiles = updateExistingCarbonProfiles ?? Array.Empty<CarbonProfileClipboardModel>();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Guid[] Ids { get; private set; } = Array.Empty<Guid>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public CarbonProfileClipboardModel[] UpdateExistingCarbonProfiles { get; private set; } = Array.Empty<CarbonProfileClipboardModel>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
