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
    /// Removes carbon profiles. Profiles still allocated to resources are only removed when
    /// ConfirmDeleteIfInUse is set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RemoveCarbonProfileRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid[] Ids { get; set; } = Array.Empty<Guid>();

        [DataMember]
        [ProtoMember(2)]
        public bool ConfirmDeleteIfInUse { get; set; }
    }
}
