/*
 * Lists the policies removed from one project by id, turning the caller's array into a list for
 * serialization.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectPolicies
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectPoliciesRemovedMessage : ProjectScopedMessage
    {
        public ProjectPoliciesRemovedMessage() : base(Guid.Empty)
        {
        }

        public ProjectPoliciesRemovedMessage(Guid projectId, Guid[] policyIds) : base(projectId)
        {
            // ToList copies the ids, so later edits to the caller's array do not reach the
            // message; a null array throws ArgumentNullException here.
            PolicyIds = policyIds.ToList();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> PolicyIds { get; set; } = new List<Guid>();
    }
}
