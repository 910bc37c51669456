/*
 * Contract for mapping a project's risks to an array of risk and opportunity export models.
 */
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IProjectRisksMapper
    {
        RiskAndOpportunityExportModel[] Map(IProjectRisks voProjectBase);
    }
}
