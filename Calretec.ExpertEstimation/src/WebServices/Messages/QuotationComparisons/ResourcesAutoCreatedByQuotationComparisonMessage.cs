/*
 * Reports resources created automatically from a quotation comparison, together with a lock scope
 * id and a flag for setting the resource on existing items. The class is not sealed, so it can be
 * subclassed.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public class ResourcesAutoCreatedByQuotationComparisonMessage : ProjectScopedMessage
    {
        public ResourcesAutoCreatedByQuotationComparisonMessage() : base(Guid.Empty)
        {
            // A message built without arguments holds an empty array here, not null.
            CreatedResources = Array.Empty<QuotationComparisonResourceDto>();
        }

        /// <summary>
        /// Parameter order lockScope, createdResources, setResourceOnExisting differs from tag
        /// order 1 CreatedResources, 2 SetResourceOnExisting, 3 LockScope; the tags alone fix the
        /// wire layout.
        /// </summary>
        public ResourcesAutoCreatedByQuotationComparisonMessage(Guid projectId, Guid lockScope, QuotationComparisonResourceDto[] createdResources, bool setResourceOnExisting) : base(projectId)
        {
            LockScope = lockScope;
            CreatedResources = createdResources;
            SetResourceOnExisting = setResourceOnExisting;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public QuotationComparisonResourceDto[] CreatedResources { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool SetResourceOnExisting { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid LockScope { get; set; }
    }
}
