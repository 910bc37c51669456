/*
 * Has two operations. Import reads a jagged array of raw cell text against existing detail items
 * and a quantity field header, and returns a response. ApplyToItems writes a multi-column sync
 * model into a subcontractor details view model.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Services.Subcontractor;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.Client.ViewModels.Sync;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor
{
    public interface ISubcontractorRfqImporter
    {
        RfqImportResponse Import(string[][] rawCells, IEnumerable<SubcontractorDetailsItemViewModel> existingItems, string quantityFieldHeader);
        void ApplyToItems(MultiColumnRfqSyncModel model, SubcontractorDetailsViewModel target);
    }
}
