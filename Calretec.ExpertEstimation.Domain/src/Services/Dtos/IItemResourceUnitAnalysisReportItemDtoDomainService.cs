/*
 * Declares mapping of cost schedule items into unit analysis report DTOs, with ResourceUsage
 * values supplied in a dictionary keyed by Guid.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Reports;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IItemResourceUnitAnalysisReportItemDtoDomainService
{
    IEnumerable<ItemResourceUnitAnalysisReportItemDto> MapItems(
        IEnumerable<ICostScheduleItem> entities,
        IDictionary<Guid, ResourceUsage> usageByItemId
    );
}
