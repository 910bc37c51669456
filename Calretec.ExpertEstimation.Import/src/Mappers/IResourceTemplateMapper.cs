/*
 * Contract for building a resource calculation template from a resource name and its calculation
 * text.
 */
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IResourceTemplateMapper
    {
        ResourceCalculationTemplateExportModel Map(string resourceName, string resCalc);
    }
}
