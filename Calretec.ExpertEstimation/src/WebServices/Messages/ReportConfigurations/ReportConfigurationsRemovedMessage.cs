/*
 * Announces that report configurations were removed, listed by their ids. It is not tied to a
 * project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ReportConfigurationsRemovedMessage : Message
    {
        public ReportConfigurationsRemovedMessage()
        { }

        /// <summary>
        /// ToList copies the array, so later changes to the caller's array do not affect Ids. A
        /// null array throws ArgumentNullException.
        /// </summary>
        public ReportConfigurationsRemovedMessage(Guid[] ids)
        {
            Ids = ids.ToList();
        }

        /// <summary>
        /// Starts empty, so a message with no ids has an empty list, not null.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<Guid> Ids { get; set; } = new List<Guid>();
    }
}
