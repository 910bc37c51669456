
/*
 * Project-scoped message that reports changed supplier strings per resource id, as a
 * Guid-to-string dictionary.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceSuppliersUpdatedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> UpdatedSuppliersById { get; set; } = new Dictionary<Guid, string>();

        public BaseResourceSuppliersUpdatedMessage()
            : base(Guid.Empty)
        { }

        public BaseResourceSuppliersUpdatedMessage(Guid projectId, Dictionary<Guid, string> updatedSuppliersById)
            : base(projectId)
        {
            // The dictionary is stored by reference, so changes the caller makes to it afterwards
            // also appear in the message.
            UpdatedSuppliersById = updatedSuppliersById;
        }
    }
}
