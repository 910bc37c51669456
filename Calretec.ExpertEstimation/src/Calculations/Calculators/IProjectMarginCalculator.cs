/*
 * Contract for the project margin calculation, which takes costs, margin settings, resource
 * results and folders, direct and overhead usage, the provisional sum total and a sell-rate mode.
 * Results go into the marginResults argument, since the method returns nothing.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IProjectMarginCalculator
	{
		/// <summary>
		/// Direct and overhead schedule items each come as two Guid-keyed dictionaries, one for
		/// margin settings and one for accumulated usage; the last two flags choose combined
		/// contract-value margins and escalation.
		/// </summary>
		void Calculate(
		IProjectEstimatedCosts projectEstimatedCosts,
		IProjectMarginSettings projectMarginSettings,
		IReadOnlyCollection<IBaseResourceCalculationResult> baseResourceResults,
		IReadOnlyCollection<IResourceFolder> resourceFolders,
		IReadOnlyResourceUsage directScheduleResourceUsage,
		IReadOnlyResourceUsage overheadScheduleResourceUsage,
		decimal provisionalSumTotal,
		CalculateResourceSellRateMode resourceSellRateMode,
		bool includeProvisionalSumsInContractValueMargin,
		IProjectMarginResults marginResults,
		IDictionary<Guid, IScheduleItemMarginSettigs> contributingDirectScheduleItemMargins,
		IDictionary<Guid, IAccumulateResourceUsage> contributingDirectScheduleItemTotals,
		IDictionary<Guid, IScheduleItemMarginSettigs> contributingOverheadScheduleItemMargins,
		IDictionary<Guid, IAccumulateResourceUsage> contributingOverheadScheduleItemTotals,
		bool calculateContractValueMarginsAsOne,
		bool calculateEscalationValue
			);
	}
}
