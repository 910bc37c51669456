/*
 * Contract for reading a project overlay into a list of advanced deferred income export models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IOverlayMapper
    {
        IList<AdvancedDeferredIncomeExportModel> Map(IOverlay voProjectSummaryBase);
    }
}
