/*
 * Converts a project's collection of sheet calculation results, with its last-calculated time and
 * version, to and from a protobuf-tagged surrogate. Each item is converted through
 * ResourceCalculationSheetCalculationResultSurrogate, and the optional time through
 * NullableDateTimeOffsetSurrogate, so the collection encodes as nested messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationSheetCalculationResultsSurrogate
    {
        /// <summary>
        /// Holds the entity's Id; the forward conversion stores value.Id here, and the reverse
        /// conversion passes it back as the constructor's first argument.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public List<ResourceCalculationSheetCalculationResultSurrogate> Items { get; }
        /// <summary>
        /// The date-time offset is carried as a nested surrogate message, not tagged as a value
        /// directly.
        /// </summary>
        [ProtoMember(3)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }
        [ProtoMember(4)]
        public int Version { get; }
        
        public ResourceCalculationSheetCalculationResultsSurrogate()
        {
            Items = new List<ResourceCalculationSheetCalculationResultSurrogate>();
        }
        
        public ResourceCalculationSheetCalculationResultsSurrogate(Guid projectId, 
            List<ResourceCalculationSheetCalculationResultSurrogate> items, 
            NullableDateTimeOffsetSurrogate lastCalculated, int version)
        {
            ProjectId = projectId;
            Items = items;
            LastCalculated = lastCalculated;
            Version = version;
        }
        
        /// <summary>
        /// Each item is cast to the concrete result type before conversion; an item of another
        /// runtime type would throw InvalidCastException, and a null Items collection would throw
        /// in Select.
        /// </summary>
        public static implicit operator ResourceCalculationSheetCalculationResultsSurrogate(ResourceCalculationSheetCalculationResults value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetCalculationResultsSurrogate(value.Id, value.Items.Select(i => (ResourceCalculationSheetCalculationResultSurrogate)(Entities.ResourceCalculationTemplatesAggregate.ResourceCalculationSheetCalculationResult)i).ToList(), (NullableDateTimeOffsetSurrogate)value.LastCalculated, 
                    value.Version);
        }
        
        /// <summary>
        /// The explicit ToList type argument makes the items a list of
        /// IResourceCalculationSheetCalculationResult. Version is assigned in the initializer after
        /// the constructor runs, so it overwrites any value the constructor gave it.
        /// </summary>
        public static implicit operator ResourceCalculationSheetCalculationResults(ResourceCalculationSheetCalculationResultsSurrogate value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetCalculationResults(value.ProjectId, 
                    value.Items.Select(i => (Entities.ResourceCalculationTemplatesAggregate.
                        ResourceCalculationSheetCalculationResult)i).ToList<global::Calretec.ExpertEstimation.Interfaces.IResourceCalculationSheetCalculationResult>(), 
                    value.LastCalculated){Version = value.Version};
        }
    }
}
