/*
 * Handles export of a project to an ExpertProjectExportModel: reading the export options,
 * validating the project against an optional code set, and producing either the model or an XML
 * response.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;


namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport
{
	public interface IExpertProjectExportDomainService
	{
		ExpertProjectExportOptionsResponse GetExpertProjectExportOptions(Guid projectId);

		ValidateProjectForExportToExpertProjectResponse ValidateProjectForExport(Guid id, Guid? codeSetId);

		ExpertProjectExportModel ExportProject(Guid projectId, Guid? codeSetId, Guid? cashFlowScenarioId, ResourceType convertOtherResourceTypeTo,
			bool applyGst, bool includeGstInSellingRates);

		/// <summary>
		/// Unlike ExportProject, this form also takes a password.
		/// </summary>
		ExportToExpertProjectResponse ExportProjectAsXml(Guid projectId, Guid? codeSetId, Guid? cashFlowScenarioId, ResourceType convertOtherResourceTypeTo, string password, bool applyGst, bool includeGstInSellingRates);
	}
}
