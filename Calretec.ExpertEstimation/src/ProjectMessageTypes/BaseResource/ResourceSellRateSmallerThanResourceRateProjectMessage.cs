/*
 * Represents a warning-level message, filed under the Spreading heading, saying a resource's sell
 * rate is smaller than its resource rate. Apart from the base message state it stores only the
 * resource name. Json.NET rebuilds it through the protected constructor, and cloning passes the
 * name and EntityId on.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.Spreading)]
	public partial class ResourceSellRateSmallerThanResourceRateProjectMessage : ProjectMessage
	{
		#region Properties

	    /// <summary>
	    /// Readonly; null after the parameterless constructor.
	    /// </summary>
	    public readonly string ResourceName;
		#endregion Properties

		#region Constructors	

		public ResourceSellRateSmallerThanResourceRateProjectMessage()
		{			
		}

        /// <summary>
        /// Parameters are bound from JSON by name; only resourceName is kept here, and the rest go
        /// to the base.
        /// </summary>
        [JsonConstructor]
        protected ResourceSellRateSmallerThanResourceRateProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
            string errorDetails, Guid entityId, Guid? childEntityId, string resourceName,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, 
                   entityId, calculationsPrevented, childEntityId, entityName, childEntityName, 
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            ResourceName = resourceName;
		}
		#endregion Constructors	

		#region Methods

		#region ConcreteMethods	

		/// <summary>
		/// Static, so the level can be read without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

		/// <summary>
		/// The name comes first and EntityId second; the level and other base values are not
		/// passed.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new ResourceSellRateSmallerThanResourceRateProjectMessage(ResourceName, EntityId);
		}

		#endregion ConcreteMethods

		#endregion Methods
	}
}
