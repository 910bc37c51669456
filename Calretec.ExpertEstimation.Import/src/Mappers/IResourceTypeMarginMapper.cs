/*
 * Contract for turning the per-type margin strings of a project into a sequence of resource type
 * export models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IResourceTypeMarginMapper
    {
        IEnumerable<ResourceTypeExportModel> Map(IResourceTypeMargins vobase);
    }
}
