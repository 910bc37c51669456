using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Mutations for a base resource. Each Set method returns whether the value actually changed,
    /// so callers can skip follow-up work when nothing happened.
    /// </summary>
    public interface IUpdatableBaseResource : IUpdatableResource, IBaseResource
    {
        bool SetSupplier(Guid projectId, string supplier);
        /// <summary>
        /// Takes a plain decimal, so callers pass the nullable value's default, which is zero when
        /// it is unset. SetAppliedFactor and SetBaseRate follow the same pattern.
        /// </summary>
        bool SetTaxImpost(Guid projectId, decimal getValueOrDefault);
        bool SetAppliedFactor(Guid projectId, decimal getValueOrDefault);
        bool SetBaseRate(Guid projectId, decimal getValueOrDefault);
        /// <summary>
        /// Unlike the base rate, the sell rate stays nullable, so null clears it.
        /// </summary>
        bool SetSellRate(Guid projectId, decimal? sellRate);
        bool SetRateAdjustment(Guid projectId, decimal rateAdjustment);
        bool SetUnitsPerDay(Guid projectId, decimal unitsPerDay);
        /// <summary>
        /// Null unlinks the quote comparison. The flag marks the selected quoter as the one holding
        /// the original values.
        /// </summary>
        bool SetQuoteComparisonId(Guid projectId, Guid? quoteComparisonId, bool selectedQuoterIsOriginalValues = false);
        bool SetCurrencyCode(Guid projectId, string currencyCode);
        /// <summary>
        /// Returns the new unit's id, or null when no unit was added.
        /// </summary>
        Guid? AddResourceUnitPerUnit(Guid projectId, string unitName, decimal unitMultiplier, string comment);
        bool RemoveResourceUnitPerUnit(Guid projectId, System.Guid unitId);
        /// <summary>
        /// Removes every unit-per-unit entry and returns no change flag.
        /// </summary>
        void ClearResourceUnitPerUnit(Guid projectId);

        /// <summary>
        /// If the base resource changed from being linked to not linked or vice versa the Resource Calculation Sheet and the Resource Calculation Template Calendar (if used) will get created or recreated. 
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns>True if there were changed made.</returns>
        bool SetTemplateId(Guid projectId, Guid? templateId);

        /// <summary>
        /// Set the base rate excel cell identifier to given value.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>True if base excel cell identifier has been set, identifier has changed; otherwise false.</returns>
        bool SetBaseRateExcelCellIdentifier(Guid projectId, ExcelCellIdentifier identifier);

        /// <summary>
        /// Set the sell rate excel cell identifier to given value.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>True if sell excel cell identifier has been set, identifier has changed; otherwise false.</returns>
        bool SetSellRateExcelCellIdentifier(Guid projectId, ExcelCellIdentifier identifier);

        /// <summary>
        /// Set the base rate excel value to given value.
        /// </summary>
        /// <param name="baseRate"></param>
        void SetBaseRateFromExcelValue(Guid projectId, decimal baseRate);

        /// <summary>
        /// Set the sell rate excel value to given value.
        /// </summary>
        /// <param name="baseRate"></param>
        void SetSellRateFromExcelValue(Guid projectId, decimal baseRate);

        /// <summary>
        /// Set the quoted rate to given value.
        /// </summary>
        /// <param name="baseRate"></param>
        /// <returns>True if quoted rate has been set, value has changed; otherwise false.</returns>
        bool SetIsQuotedRate(Guid projectId, bool baseRate);

        /// <summary>
        /// Replaces all unit-per-unit entries from the DTOs. The return value reports whether
        /// anything changed.
        /// </summary>
        bool UpdateUnitsPerUnit(Guid projectId, List<UnitPerUnitDto> unitsPerUnit);

        bool UpdateCarbonProfileAllocations(Guid projectId, ICarbonProfileAllocation[] carbonProfileAllocations);
    }
}
