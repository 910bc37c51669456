/*
 * Lists the carbon profiles newly added to a project.
 */
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles
{
    [DataContract]
    [ProtoContract]
    public sealed class CarbonProfilesAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private setter plus OverwriteList: a deserialized list replaces the initial empty one
        /// rather than extending it.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<CarbonProfileDto> Profiles { get; private set; } = new List<CarbonProfileDto>();

        private CarbonProfilesAddedMessage()
            : base(Guid.Empty)
        {
        }

        public CarbonProfilesAddedMessage(Guid projectId, List<CarbonProfileDto> profiles)
            : base(projectId)
        {
            // Keeps the caller's list itself, not a copy.
            Profiles = profiles;
        }
    }
}
