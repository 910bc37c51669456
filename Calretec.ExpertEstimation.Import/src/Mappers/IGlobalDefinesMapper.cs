/*
 * Contract for building the global define list export model from a project's global defines.
 */
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IGlobalDefinesMapper
    {
        GlobalDefineListExportModel Map(IGlobalDefines voProjectBase);
    }
}
