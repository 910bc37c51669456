/*
 * Serializable snapshot of a subcontractor comparison. The public constructor copies the id, name,
 * description and selected subcontractor id from an ISubcontractorComparison. It turns the quoted
 * resource ids into a new array and wraps each item and subcontractor in its own reinsert model.
 * The array properties default to empty and use OverwriteList, so deserialized content replaces
 * the defaults.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonReinsertModel
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(4, OverwriteList = true)]
        public SubcontractorComparisonItemReinsertModel[] Items { get; set; } = Array.Empty<SubcontractorComparisonItemReinsertModel>();

        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public SubcontractorReinsertModel[] Subcontractors { get; set; } = Array.Empty<SubcontractorReinsertModel>();

        [DataMember]
        [ProtoMember(6)]
        public Guid SelectedSubcontractorId { get; set; }

        [DataMember]
        [ProtoMember(7, OverwriteList = true)]
        public Guid[] QuotedResourceIds { get; set; } = Array.Empty<Guid>();

        /// <summary>
        /// Protected so serializers and subclasses can create an empty instance.
        /// </summary>
        protected SubcontractorComparisonReinsertModel()
        {
        }

        /// <summary>
        /// Each source collection is enumerated once, and the order of ids, items and
        /// subcontractors is kept. A null collection makes the LINQ call throw
        /// ArgumentNullException.
        /// </summary>
        public SubcontractorComparisonReinsertModel(ISubcontractorComparison subcontractorComparison)
        {
            Id = subcontractorComparison.Id;
            Name = subcontractorComparison.Name;
            Description = subcontractorComparison.Description;
            SelectedSubcontractorId = subcontractorComparison.SelectedSubcontractorId;
            QuotedResourceIds = subcontractorComparison.QuotedResourceIds.ToArray();
            // Each item goes through the item model's constructor, so item values are copied
            // rather than referenced.
            Items = subcontractorComparison.Items.Select(i => new SubcontractorComparisonItemReinsertModel(i)).ToArray();
            Subcontractors = subcontractorComparison.Subcontractors.Select(s => new SubcontractorReinsertModel(s)).ToArray();
        }
    }
}
