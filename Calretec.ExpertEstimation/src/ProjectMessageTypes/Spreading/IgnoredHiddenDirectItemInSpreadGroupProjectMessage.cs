/*
 * Spreading warning that records a spread group's name and how many hidden direct items in that
 * group were ignored. It is rebuilt from saved JSON through the protected constructor, and cloning
 * builds a new message from just the name, the entity id and the hidden-item count.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class IgnoredHiddenDirectItemInSpreadGroupProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly, so it is fixed at construction; the parameterless constructor leaves it null
        /// and the count at zero.
        /// </summary>
        public readonly string Name;
        public readonly int TotalHiddenItemsInSpreadGroup;

        public IgnoredHiddenDirectItemInSpreadGroupProjectMessage() { }

        [JsonConstructor]
        protected IgnoredHiddenDirectItemInSpreadGroupProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string name,
            int totalHiddenItemsInSpreadGroup,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            Name = name;
            TotalHiddenItemsInSpreadGroup = totalHiddenItemsInSpreadGroup;
        }

        /// <summary>
        /// Static so the level can be read without an instance; DefaultLevel returns the same
        /// value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Only the name, entity id and count are passed, so the level, texts, child ids and
            // prevented calculations of this message are not copied.
            return new IgnoredHiddenDirectItemInSpreadGroupProjectMessage(Name, EntityId, TotalHiddenItemsInSpreadGroup);
        }
    }
}
