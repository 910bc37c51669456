/*
 * Describes a warning-level project message about a base resource, identified by the resource id
 * and carrying the resource name. A message is built either by the public constructor, which fills
 * the base with the Resources source, the Highlight view action and the resource text, or by
 * Json.NET through the protected constructor marked JsonConstructor. CloneProjectMessage goes back
 * through the public constructor, so a clone gets those defaults rather than this instance's level
 * or other base state.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public class BaseResourceAppliedFactorOfZeroProjectMessage : ProjectMessage
	{
		#region Properties

		/// <summary>
		/// Readonly, so only a constructor sets it; it stays null after the parameterless
		/// constructor.
		/// </summary>
		public readonly string ResourceName;

		#endregion Properties

		#region Constructors	

		public BaseResourceAppliedFactorOfZeroProjectMessage()
		{			
		}

		public BaseResourceAppliedFactorOfZeroProjectMessage(Guid resourceId, string resourceName) 
			: base(ProjectMessageSource.Resources, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.ResourceAppliedFactorOfZero, 
                   ProjectMessageTypeResources.ResourceAppliedFactorOfZero, resourceId, resourceName)
		{
			ResourceName = resourceName;		
		}

        /// <summary>
        /// Json.NET matches these parameters to JSON property names. The base call takes
        /// calculationsPrevented before childEntityId, so its argument order differs from this
        /// parameter list.
        /// </summary>
        [JsonConstructor]
        protected BaseResourceAppliedFactorOfZeroProjectMessage(ProjectMessageLevel level, 
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, 
            string errorDetails, Guid entityId, Guid? childEntityId, string resourceName,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, 
                   calculationsPrevented, childEntityId, entityName, childEntityName, 
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
		}

		#endregion Constructors	

		#region Methods

		#region ConcreteMethods	

		/// <summary>
		/// Static, so the level can be read without an instance; DefaultLevel exposes it through
		/// the base contract.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
		
		protected override ProjectMessage CloneProjectMessage()
		{
			return new BaseResourceAppliedFactorOfZeroProjectMessage(
					EntityId,
					ResourceName);
		}

		#endregion ConcreteMethods

		#endregion Methods
	}
}
