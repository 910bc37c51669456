/*
 * Defines a warning-level message for a resource whose carbon profile allocation multiplier is
 * zero. The public constructor formats the description resource with the resource name and passes
 * the resource id and name to the base as named arguments. CloneProjectMessage goes back through
 * that constructor, so a clone's text is regenerated from ResourceName.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public class ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage : ProjectMessage
    {
        public readonly string ResourceName;

		public ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage()
		{			
		}

		/// <summary>
		/// Named arguments are used, so every base parameter not given here takes its default
		/// value.
		/// </summary>
		public ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage(Guid resourceId, string resourceName)
			: base(ProjectMessageSource.Resources, ProjectMessageViewAction.Highlight, 
                   ProjectMessageTypeResources.ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessageDescription.FormatWith(resourceName), 
                   entityId: resourceId, entityName: resourceName)
		{
			ResourceName = resourceName;
		}

        /// <summary>
        /// Json.NET picks this constructor and binds parameters by name; the base call takes
        /// calculationsPrevented before childEntityId.
        /// </summary>
        [JsonConstructor]
        protected ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage(ProjectMessageLevel level, 
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, 
            string errorDetails, Guid entityId, Guid? childEntityId, string resourceName,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages, int? resourceAge, int configuredDayLimit)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId,
                   calculationsPrevented, childEntityId, entityName, childEntityName,
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
        }


		/// <summary>
		/// Static, so the level can be read without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

		/// <summary>
		/// Only EntityId and ResourceName are kept; the level and other base values come back as
		/// the public constructor sets them.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage(
					EntityId, ResourceName);
		}
	}
}
