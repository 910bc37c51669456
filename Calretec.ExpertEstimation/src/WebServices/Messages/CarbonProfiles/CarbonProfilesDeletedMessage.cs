/*
 * Lists the ids of carbon profiles deleted from a project. Only the ids are sent, not the
 * profiles.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles
{
    [DataContract]
    [ProtoContract]
    public sealed class CarbonProfilesDeletedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initial empty list, and the private setter
        /// limits assignment to this class.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<Guid> ProfileIds { get; private set; } = new List<Guid>();

        private CarbonProfilesDeletedMessage()
            : base(Guid.Empty)
        {

        }

        public CarbonProfilesDeletedMessage(Guid projectId, List<Guid> profileIds)
            : base(projectId)
        {
            ProfileIds = profileIds;
        }
    }
}
