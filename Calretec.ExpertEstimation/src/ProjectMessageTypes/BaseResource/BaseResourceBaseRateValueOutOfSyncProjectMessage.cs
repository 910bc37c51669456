/*
 * Holds a warning-level message saying a base resource's base rate differs from the value in its
 * linked spreadsheet's named cell. It stores the resource name, the current rate, the cell's
 * display name and the spreadsheet value; the spreadsheet value may be null, but the current rate
 * may not. Json.NET rebuilds it through the protected constructor, and cloning passes the four
 * values plus EntityId to another constructor.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public partial class BaseResourceBaseRateValueOutOfSyncProjectMessage : ProjectMessage
	{
		#region Properties

		public readonly string ResourceName;
		/// <summary>
		/// Not nullable: after the parameterless constructor it is 0, which looks the same as a
		/// real rate of 0.
		/// </summary>
		public readonly decimal CurrentBaseRate;
		public readonly string NamedCellDisplayName;
		/// <summary>
		/// Nullable, so a message can exist with no spreadsheet value at all.
		/// </summary>
		public readonly decimal? SpreadsheetValue;

		#endregion Properties

		#region Constructors	

		public BaseResourceBaseRateValueOutOfSyncProjectMessage()
		{			
		}

        /// <summary>
        /// Json.NET matches these parameters to properties by name. The four resource values are
        /// stored here, and the rest go on to the base.
        /// </summary>
        [JsonConstructor]
        protected BaseResourceBaseRateValueOutOfSyncProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, string resourceName, decimal currentBaseRate, string namedCellDisplayName, decimal? spreadsheetValue,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId,
                   calculationsPrevented, childEntityId, entityName, childEntityName,
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
			CurrentBaseRate = currentBaseRate;
			NamedCellDisplayName = namedCellDisplayName;
			SpreadsheetValue = spreadsheetValue;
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
		/// The clone receives the four resource values and EntityId. The current level and other
		/// base values are not passed.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new BaseResourceBaseRateValueOutOfSyncProjectMessage(
					ResourceName,
					CurrentBaseRate,
					NamedCellDisplayName,
					SpreadsheetValue,
					EntityId);
		}

		#endregion ConcreteMethods

		#endregion Methods
	}
}
