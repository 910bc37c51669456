/*
 * Represents a warning-level message that a resource's rate was last changed longer ago than a
 * configured number of days. The public constructor formats the description from the age, the
 * resource type name and the day limit, and stores them along with the resource name. Json.NET
 * rebuilds the message through the protected constructor. Cloning reruns the public constructor,
 * so the text is formatted again from the stored fields.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public class ResourceRateLastChangedWarningProjectMessage : ProjectMessage
    {
        public readonly string ResourceTypeName;
        public readonly string ResourceName;
        /// <summary>
        /// Null when the age is unknown; the description then shows "(Undefined)" in its place.
        /// </summary>
        public readonly int? ResourceAge;
		/// <summary>
		/// Day threshold, also placed in the description.
		/// </summary>
		public readonly int ConfiguredDayLimit;

		public ResourceRateLastChangedWarningProjectMessage()
		{			
		}

		public ResourceRateLastChangedWarningProjectMessage(Guid resourceId, 
            string resourceName, int? resourceAge, string resourceTypeName, int configuredDayLimit)
			: base(ProjectMessageSource.Resources, ProjectMessageViewAction.Highlight, 
                   ProjectMessageTypeResources.ResourceRateLastChangedAgeLimitExceeded.FormatWith(
                       resourceAge.HasValue ? (object)resourceAge.Value : "(Undefined)", resourceTypeName, 
                       configuredDayLimit), 
                   entityId: resourceId, entityName: resourceName
                   )
		{
            ResourceTypeName = resourceTypeName;
            ResourceName = resourceName;
            ResourceAge = resourceAge;
			ConfiguredDayLimit = configuredDayLimit;
		}

        /// <summary>
        /// Json.NET binds parameters by name, so resourceAge and configuredDayLimit are read from
        /// the JSON along with the base fields.
        /// </summary>
        [JsonConstructor]
        protected ResourceRateLastChangedWarningProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, 
            ProjectMessageViewAction viewAction, string errorMessage, 
            string errorDetails, Guid entityId, Guid? childEntityId, string resourceName,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages, int? resourceAge, int configuredDayLimit)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId,
                   calculationsPrevented, childEntityId, entityName, childEntityName,
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
			ResourceAge = resourceAge;
			ConfiguredDayLimit = configuredDayLimit;
        }


		/// <summary>
		/// Static, so the level can be read without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

		/// <summary>
		/// Passes the five stored values in the public constructor's parameter order: id, name,
		/// age, type name, limit.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new ResourceRateLastChangedWarningProjectMessage(
					EntityId, ResourceName, ResourceAge, ResourceTypeName, ConfiguredDayLimit);
		}
	}
}
