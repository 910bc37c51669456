/*
 * Holds a warning-level message saying a base resource's sell rate differs from the value in its
 * linked spreadsheet's named cell. It stores the resource name, the current sell rate, the cell's
 * display name and the spreadsheet value; both amounts may be null, unlike the current rate in the
 * matching base-rate message. Json.NET rebuilds it through the protected constructor, and cloning
 * passes the four values plus EntityId to another constructor.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
	[ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
	public partial class BaseResourceSellRateValueOutOfSyncProjectMessage : ProjectMessage
	{
		#region Properties

		public readonly string ResourceName;
		/// <summary>
		/// Nullable here and in the JSON constructor, so a deserialized message may carry no
		/// sell rate.
		/// </summary>
		public readonly decimal? CurrentSellRate;
		public readonly string NamedCellDisplayName;
		/// <summary>
		/// Nullable, so the message can record that there was no spreadsheet value.
		/// </summary>
		public readonly decimal? SpreadsheetValue;

		#endregion Properties

		#region Constructors	

		public BaseResourceSellRateValueOutOfSyncProjectMessage()
		{			
		}

        /// <summary>
        /// Json.NET binds each parameter to the JSON property of the same name. The four sell-rate
        /// values are stored here, and the remaining values go to the base in its own order.
        /// </summary>
        [JsonConstructor]
        protected BaseResourceSellRateValueOutOfSyncProjectMessage(ProjectMessageLevel level, ProjectMessageSource source,
            ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, string resourceName, decimal? currentSellRate, string namedCellDisplayName, decimal? spreadsheetValue,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, 
                   calculationsPrevented, childEntityId, entityName, childEntityName, 
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
			ResourceName = resourceName;
			CurrentSellRate = currentSellRate;
			NamedCellDisplayName = namedCellDisplayName;
			SpreadsheetValue = spreadsheetValue;
		}

		#endregion Constructors	

		#region Methods

		#region ConcreteMethods	

		/// <summary>
		/// Static copy of the level, usable without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
		
		/// <summary>
		/// The clone receives the four sell-rate values and EntityId in that order; the current
		/// level and other base values are not passed.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new BaseResourceSellRateValueOutOfSyncProjectMessage(
					ResourceName,
					CurrentSellRate,
					NamedCellDisplayName,
					SpreadsheetValue,
					EntityId);
		}

		#endregion ConcreteMethods

		#endregion Methods
	}
}
