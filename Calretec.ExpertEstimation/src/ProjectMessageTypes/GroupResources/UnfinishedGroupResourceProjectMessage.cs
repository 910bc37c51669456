/*
 * Reports, at error level, a set of group resources, identified by id, that are not finished. The
 * ids live in a settable array, and UnfinishedCount is worked out from that array on each read.
 * The JSON constructor stores the array it is given, and cloning hands the new message a copy of
 * the array together with EntityId.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GroupResources
{
    [ProjectMessageHeader(ProjectMessageHeading.GroupResources)]
    public partial class UnfinishedGroupResourceProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Example: three ids give 3. A null array gives 0 through the null-conditional and ??
        /// operators rather than throwing.
        /// </summary>
        public int UnfinishedCount => UnfinishedGroupResourceIds?.Count() ?? 0;

        /// <summary>
        /// Leaves UnfinishedGroupResourceIds null, so UnfinishedCount reads 0.
        /// </summary>
        public UnfinishedGroupResourceProjectMessage()
        { }

        /// <summary>
        /// The deserialized array is stored by reference, with no copy made.
        /// </summary>
        [JsonConstructor]
        protected UnfinishedGroupResourceProjectMessage(
                                                        ProjectMessageLevel level,
                                                        ProjectMessageSource source,
                                                        ProjectMessageViewAction viewAction,
                                                        string errorMessage,
                                                        string errorDetails,
                                                        Guid entityId,
                                                        Guid? childEntityId,
                                                        Guid[] unfinishedGroupResourceIds,
                                                        List<ScheduledCalculationType> calculationsPrevented,
                                                        string entityName,
                                                        string childEntityName,
                                                        int? costEstimateLineNumber,
                                                        ProjectMessageSource? viewTarget,
                                                        bool consolidateSimilarMessages)
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { UnfinishedGroupResourceIds = unfinishedGroupResourceIds; }

        /// <summary>
        /// Error is the default level for this type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        /// <summary>
        /// Returns the static default.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        /// <summary>
        /// The public setter lets callers replace the whole array, and UnfinishedCount follows
        /// because it is computed each time it is read.
        /// </summary>
        public Guid[] UnfinishedGroupResourceIds { get; set; }

        /// <summary>
        /// ToArray creates a new array, so the clone and the original do not share one; EntityId is
        /// passed along too.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new UnfinishedGroupResourceProjectMessage(UnfinishedGroupResourceIds.ToArray(), EntityId);
    }
}
