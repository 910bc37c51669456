/*
 * Carries a warning-level message about a base resource whose base rate is linked to a
 * spreadsheet, storing the resource name and the display name of a named cell. Json.NET rebuilds
 * it through the protected constructor. CloneProjectMessage builds a new message from the two
 * names and EntityId.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public partial class BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ProjectMessage
	{
		#region Properties

		/// <summary>
		/// Both names are readonly and stay null when the parameterless constructor is used.
		/// </summary>
		public readonly string ResourceName;
		public readonly string NamedCellDisplayName;

		#endregion Properties

		#region Constructors	

		public BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
		{			
		}

        /// <summary>
        /// Json.NET binds JSON properties to these parameters by name. Everything except the two
        /// names goes on to the base, with calculationsPrevented moved ahead of childEntityId.
        /// </summary>
        [JsonConstructor]
        protected BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(
            ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
            string errorDetails, Guid entityId, Guid? childEntityId, string resourceName, string namedCellDisplayName,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) 
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, 
                   calculationsPrevented, childEntityId, entityName, childEntityName, 
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
			NamedCellDisplayName = namedCellDisplayName;
		}

		#endregion Constructors	

		#region Methods

		#region ConcreteMethods	

		/// <summary>
		/// Static copy of the level, so callers can read it without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
		
		/// <summary>
		/// Only the two names and EntityId are passed on. Level, view action and the other base
		/// values are not, so the clone gets whatever that constructor sets for them.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(
					ResourceName,
					NamedCellDisplayName,
					EntityId);
		}

		#endregion ConcreteMethods

		#endregion Methods
	}
}
