using System;
using System.Collections.Generic;
using System.Reflection;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Protobuf-net surrogate holding every property any project message type may carry. Unused
    /// properties keep their defaults, and the message type is recorded in Type.
    /// </summary>
    [ProtoContract]
    public class ProjectMessageSurrogate
    {
        /// <summary>
        /// The type associated with the message, this determines how the message will be display in the UI
        /// </summary>
        [ProtoMember(1)]
        public SerializableTypeSurrogate Type { get; private set; }

        /// <summary>
        /// The main message as it should appear to users.
        /// </summary>
        [ProtoMember(2)]
        public string Message { get; private set; }

        /// <summary>
        /// Additional details that might appear to users in extended/advanced views.
        /// </summary>
        [ProtoMember(3)]
        public string Details { get; private set; }

        /// <summary>
        /// The Id of the entity (project, asset, estimate, etc.) the message relates to.
        /// </summary>
        [ProtoMember(4)]
        public Guid EntityId { get; private set; }

        /// <summary>
        /// The Id of the child entity (asset, estimate, cost estimate line item, etc.) the message relates to.
        /// </summary>
        [ProtoMember(5)]
        public Guid? ChildEntityId { get; private set; }

        /// <summary>
        /// The Name of the entity (project, asset, estimate, etc.) the message relates to, saved with the message to avoid
        /// requiring lookups in cases where it may no longer be available.
        /// </summary>
        [ProtoMember(6)]
        public string EntityName { get; private set; }

        /// <summary>
        /// The Name of the child entity (asset, estimate, etc.) the message relates to, saved with the message to avoid
        /// requiring lookups in cases where it may no longer be available.
        /// </summary>
        [ProtoMember(7)]
        public string ChildEntityName { get; private set; }

        /// <summary>
        /// The line number of the cost estimate that caused the message, will be null if the message is not
        /// directly triggered by a line item, but maybe by a line item's properties etc.
        /// </summary>
        [ProtoMember(8)]
        public int? CostEstimateLineNumber { get; private set; }

        /// <summary>
        /// The source of the calculation that sent this message.
        /// </summary>
        [ProtoMember(9)]
        public ProjectMessageSource Source { get; private set; }

        /// <summary>
        /// How severe is this message.
        /// </summary>
        [ProtoMember(10)]
        public ProjectMessageLevel Level { get; private set; }

        /// <summary>
        /// What calculations did this event prevent, null if none
        /// </summary>
        [ProtoMember(11)]
        public List<ScheduledCalculationType> CalculationsPrevented { get; private set; }

        /// <summary>
        /// If this message requests a change of UI view, which UI view will this message redirect users to...
        /// </summary>
        [ProtoMember(12)]
        public ProjectMessageSource? ViewTarget { get; private set; }

        /// <summary>
        /// If this message requests a change in UI view, what action is performed.
        /// </summary>
        [ProtoMember(13)]
        public ProjectMessageViewAction ViewAction { get; private set; }

        /// <summary>
        /// Indentifies if this message can can be consolidated with other similar messages
        /// </summary>
        [ProtoMember(14)]
        public bool ConsolidateSimilarMessages { get; private set; }

        /// <summary>
        /// The Line Number for the Line Item tainted by this Group
        /// </summary>
        [ProtoMember(15)]
        public int? LineNumber { get; private set; }

        /// <summary>
        /// The Type Name of the allocated Group Item
        /// </summary>
        [ProtoMember(16)]
        public string AllocatedItemType { get; private set; }

        /// <summary>
        /// The Line Number of the source Line Item involved in consolidation/re-balancing, with the Destination Line Number is the Child Estimate Id is null.
        /// </summary>
        [ProtoMember(17)]
        public int? SourceLineNumber { get; private set; }

        /// <summary>
        /// The Line Number of the de/allocated Line or Group Item involved in consolidation/re-balancing.
        /// </summary>
        [ProtoMember(18)]
        public int? DestinationLineNumber { get; private set; }

        /// <summary>
        /// The Id of the Item that is the Source of a Consolidated Allocation
        /// </summary>
        [ProtoMember(19)]
        public Guid? SourceItemId { get; private set; }

        /// <summary>
        /// The Id of the Item that is the Destination of a Consolidated Allocation
        /// </summary>
        [ProtoMember(20)]
        public Guid? DestinationItemId { get; private set; }

        /// <summary>
        /// Message text of the exception that produced this message, if any.
        /// </summary>
        [ProtoMember(21)]
        public string ExceptionMessage { get; private set; }

        /// <summary>
        /// Message text of that exception's inner exception, if any.
        /// </summary>
        [ProtoMember(22)]
        public string InnerExceptionMessage { get; private set; }

        /// <summary>
        /// The Total Project Allocated Price, used for messaging about Project/Asset Price Taints
        /// </summary>
        [ProtoMember(23)]
        public decimal ProjectTotal { get; set; }

        /// <summary>
        /// The Total sell, reported in the UI
        /// </summary>
        [ProtoMember(24)]
        public decimal SellTotal { get; set; }

        /// <summary>
        /// The Difference between the sell and the allocated amount
        /// </summary>
        [ProtoMember(25)]
        public decimal Difference { get; set; }

        /// <summary>
        /// The Ids of the Group Resource Lines with invalid calculation totals
        /// </summary>
        [ProtoMember(26)]
        public Guid[] UnfinishedGroupResourceIds { get; set; }

        /// <summary>
        /// The threshold of tolerance, used in messaging about Project/Asset Price Taints
        /// </summary>
        [ProtoMember(27)]
        public decimal Threshold { get; set; }

        /// <summary>
        /// The markup required to meet anticipated missing prices
        /// </summary>
        [ProtoMember(28)]
        public decimal Markup { get; set; }

        /// <summary>
        /// Parameterless constructor for protobuf-net. Empty collections mean a message without ids
        /// or prevented calculations still reads back as empty rather than null.
        /// </summary>
        public ProjectMessageSurrogate()
        {
            UnfinishedGroupResourceIds = new Guid[0];
            CalculationsPrevented = new List<ScheduledCalculationType>();
        }

        /// <summary>
        /// Builds a surrogate by setting properties by name. Every key must match a public property
        /// name on this class exactly, including case, and each value must be assignable to that
        /// property's type, or SetValue throws.
        /// </summary>
        public ProjectMessageSurrogate(SerializableTypeSurrogate type, Dictionary<string, object> propertyValuesByName)
        {
            Type = type;

            // Uses a name lookup so that each key resolves with one dictionary hit. Private
            // setters remain reachable through reflection, so the private-set properties can be
            // filled here.
            var properties = GetType().GetProperties().ToDictionaryWithCapacity(i => i.Name, i => i);
            foreach (var keyValuePair in propertyValuesByName)
            {
                // An unknown property name fails the whole construction rather than being skipped,
                // so a message type never loses data silently.
                if (!properties.TryGetValue(keyValuePair.Key, out PropertyInfo info))
                {
                    throw new ExpertEstimationException($"Cannot persist Project Message Property {keyValuePair.Key}");
                }

                // A key named Type overrides the type passed in. Keys that are not in the
                // dictionary keep the defaults, since this constructor does not call the
                // parameterless one and collections therefore stay null.
                info.SetValue(this, keyValuePair.Value);
            }
        }
    }
}
