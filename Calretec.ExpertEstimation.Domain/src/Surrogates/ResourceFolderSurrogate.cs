/*
 * Copies a resource folder to and from a protobuf-net contract field by field: identity, name,
 * parent link and four optional margin percentages. Nothing is converted through another
 * surrogate. Both operators pass the same seven values in the same order.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceFolderSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        
        [ProtoMember(2)]
        public string Name { get; }
        
        [ProtoMember(3)]
        public Guid ParentId { get; }
        
        /// <summary>
        /// The four margin percentages are nullable, so an unset margin stays null through
        /// conversion instead of becoming zero.
        /// </summary>
        [ProtoMember(4)]
        public decimal? DirectMarginPercentage { get; }
        
        [ProtoMember(5)]
        public decimal? OverheadMarginPercentage { get; }
        
        [ProtoMember(6)]
        public decimal? DirectEscalationMarginPercentage { get; }
        
        [ProtoMember(7)]
        public decimal? OverheadEscalationMarginPercentage { get; }

        /// <summary>
        /// Leaves all properties at their defaults, so Name and the four percentages are null.
        /// </summary>
        public ResourceFolderSurrogate()
        {
        }

        public ResourceFolderSurrogate(Guid id, string name, Guid parentId, decimal? directMarginPercentage,
            decimal? overheadMarginPercentage, decimal? directEscalationMarginPercentage, decimal? overheadEscalationMarginPercentage)
        {
            this.Id = id;
            this.Name = name;
            this.ParentId = parentId;
            this.DirectMarginPercentage = directMarginPercentage;
            this.OverheadMarginPercentage = overheadMarginPercentage;
            this.DirectEscalationMarginPercentage = directEscalationMarginPercentage;
            this.OverheadEscalationMarginPercentage = overheadEscalationMarginPercentage;
        }

        public static implicit operator ResourceFolderSurrogate(ResourceFolder value)
        {
            // A null folder converts to null. The four percentage arguments share one type, so the
            // compiler cannot catch them being passed in a different order. Both operators list
            // them as direct, overhead, direct escalation, overhead escalation.
            return value == null
                ? (ResourceFolderSurrogate)null
                : new ResourceFolderSurrogate(value.Id, value.Name, value.ParentId, value.DirectMarginPercentage, value.OverheadMarginPercentage, value.DirectEscalationMarginPercentage, value.OverheadEscalationMarginPercentage);
        }

        public static implicit operator ResourceFolder(ResourceFolderSurrogate value)
        {
            return value == null
                ? (ResourceFolder)null
                : new ResourceFolder(value.Id, value.Name, value.ParentId, value.DirectMarginPercentage, value.OverheadMarginPercentage, value.DirectEscalationMarginPercentage, value.OverheadEscalationMarginPercentage);
        }
    }
}
