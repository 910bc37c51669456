using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Pastes carbon profiles: factors missing from the project (by name) are added first, then
    /// the new profiles are added and the existing ones (by id) overwritten.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteCarbonProfilesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public CarbonFactorClipboardModel[] Factors { get; set; } = Array.Empty<CarbonFactorClipboardModel>();

        [DataMember]
        [ProtoMember(2)]
        public CarbonProfileClipboardModel[] NewProfiles { get; set; } = Array.Empty<CarbonProfileClipboardModel>();

        [DataMember]
        [ProtoMember(3)]
        public CarbonProfileClipboardModel[] UpdateExistingCarbonProfiles { get; set; } = Array.Empty<CarbonProfileClipboardModel>();

        /// <summary>
        /// True when there is any factor or profile to paste.
        /// </summary>
        public bool HasData()
        {
            return Factors?.Length > 0 || NewProfiles?.Length > 0 || UpdateExistingCarbonProfiles?.Length > 0;
        }
    }
}
