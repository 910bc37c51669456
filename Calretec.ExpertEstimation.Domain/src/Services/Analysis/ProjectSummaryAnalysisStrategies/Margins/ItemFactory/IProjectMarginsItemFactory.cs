namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the project margin rows that head the margin section.
    /// </summary>
    public interface IProjectMarginsItemFactory : ISectionItemsFactory
    {
    }
}
