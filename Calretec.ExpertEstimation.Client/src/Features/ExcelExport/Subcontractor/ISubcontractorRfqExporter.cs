/*
 * Has two operations. The first builds export rows for one subcontractor from a comparison, with
 * headings if asked. The second writes such rows to an xlsx file, together with the project name
 * and description.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor
{
    public interface ISubcontractorRfqExporter
    {
        IReadOnlyCollection<SubcontractorRfqExportRow> GetExportRowsForSubcontractor(SubcontractorComparisonDataModel comparison, SubcontractorDataModel subcontractor, bool includeHeadings);
        void GenerateRfqXlsx(IReadOnlyCollection<SubcontractorRfqExportRow> exportRows, string filePath, string projectName, string projectDescription);
    }
}
