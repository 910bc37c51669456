using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
	/// <summary>
	/// Responsible for importing and exporting cash flow scenarios.
	/// </summary>
	public interface ICashFlowScenarioImportExportDomainService : IImportAndExport
	{
		/// <summary>
		/// Exports the cash flow scenarios for a project with the given <paramref name="projectId"/>.
		/// </summary>
		CashFlowScenarioExportModel[] Export(Guid projectId);

		/// <summary>
		/// Imports cash flow scenarios from export model.
		/// Project is taken from <see cref="IProjectImportContext"/>.
		/// </summary>
		void Import(IProjectImportContext importContext);

		/// <summary>
		/// Exports the cash flow scenario for a project with the given <paramref name="projectId"/>
		/// and <paramref name="scenarioId"/>.
		/// </summary>
		CashFlowScenarioExportModel ExportScenario(Guid projectId, Guid scenarioId);

		/// <summary>
		/// Imports a cash flow scenario from the export model.
		/// </summary>
		/// <param name="model">The export model to import.</param>
		/// <param name="project">The project that the cash flow scenario is being imported into.</param>
		/// <returns>The imported cash flow scenario.</returns>
		CashFlowScenario ImportScenario(CashFlowScenarioExportModel model, Project project);
	}
}
