/*
 * Carries per-profile field changes for a project, keyed by profile id.
 */
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles
{
    [DataContract]
    [ProtoContract]
    public sealed class CarbonProfilesFieldChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The constructor does not fill this map. Entries go in through the getter, which returns
        /// the live dictionary despite the private setter.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UpdateCarbonProfileFieldResponseDto> ChangesById { get; private set; } = new();

        private CarbonProfilesFieldChangedMessage()
            : base(Guid.Empty)
        {
        }

        public CarbonProfilesFieldChangedMessage(Guid projectId)
            : base(projectId)
        {

        }
    }
}
