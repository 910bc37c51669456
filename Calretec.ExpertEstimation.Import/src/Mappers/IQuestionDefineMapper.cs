/*
 * Contract for deriving question define models from a cost estimate that has already been mapped.
 */
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IQuestionDefineMapper
    {
        QuestionDefineExportModel[] Map(CostEstimateExportModel costEstimate);
    }
}
