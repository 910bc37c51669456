/*
 * Contract for reading the adjustments of a project summary into a list of postmargin adjustment
 * export models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IPostmarginAdjustmentMapper
    {
        IList<PostmarginAdjustmentExportModel> Map(IAdjustments voProjectSummaryBase);
    }
}
