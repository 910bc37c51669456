/*
 * Project-scoped message carrying the managed defines list of one resource template together with
 * that template's Guid.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    /// <summary>
    /// The protobuf-net tags are TemplateId 1 and ManagedDefines 2, the reverse of declaration
    /// order; the tags alone fix the wire layout.
    /// </summary>
    [DataContract, ProtoContract]
    public sealed class ResourceTemplateCalculationSheetManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        public ResourceTemplateCalculationSheetManagedDefinesUpdatedMessage()
            : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Both values come straight from the arguments; the defines list is stored by reference,
        /// not copied.
        /// </summary>
        public ResourceTemplateCalculationSheetManagedDefinesUpdatedMessage(Guid projectId, Guid templateId, ManagedDefineListDto managedDefines)
            : base(projectId)
        {
            TemplateId = templateId;
            ManagedDefines = managedDefines;
        }

        /// <summary>
        /// Verwaltete Defines der Mehrfachressoucen-Vorlage mit einer ID gleich <see cref="TemplateId"/>.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public ManagedDefineListDto ManagedDefines { get; set; }

        /// <summary>
        /// ID der Mehrfachressourcen-Vorlage
        /// </summary>
        [DataMember, ProtoMember(1)]
        public Guid TemplateId { get; set; }
    }
}
