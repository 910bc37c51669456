using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Undoes a paste of carbon profiles: removes the pasted profiles and gives the overwritten ones
    /// their earlier values back.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UndoPasteCarbonProfilesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid[] IdsToRemove { get; set; } = Array.Empty<Guid>();

        [DataMember]
        [ProtoMember(2)]
        public CarbonProfileClipboardModel[] UpdateExistingCarbonProfiles { get; set; } = Array.Empty<CarbonProfileClipboardModel>();
    }
}
