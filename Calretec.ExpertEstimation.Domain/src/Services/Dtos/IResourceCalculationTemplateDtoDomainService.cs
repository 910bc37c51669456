/*
 * Converts a resource calculation template into several DTOs: the template itself, a calculation
 * sheet for a project, its calendar and its calendar totals, plus penalty rate classification
 * metadata. The aliases fix which namespace supplies the template interface and the classification
 * metadata DTO.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Interfaces;
using InterfacesIResourceCalculationTemplate = Calretec.ExpertEstimation.Interfaces.IResourceCalculationTemplate;
using PenaltyRateClassificationMetadataDto = Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate.PenaltyRateClassificationMetadataDto;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IResourceCalculationTemplateDtoDomainService
	{
		ResourceCalculationTemplateDto ToDto(InterfacesIResourceCalculationTemplate template);
		/// <summary>
		/// Of these conversions, only this one takes a project id alongside the template.
		/// </summary>
		ResourceCalculationSheetDto ToCalculationSheetDto(Guid projectId, InterfacesIResourceCalculationTemplate getTemplate);
		PenaltyRateClassificationMetadataDto ToClassificationDto(IPenaltyRateClassification penaltyRateClassification);
		TemplateCalendarDto ToTemplateCalendarDto(InterfacesIResourceCalculationTemplate resourceCalculationTemplate);
		TemplateCalendarTotalsDto ToTemplateCalendarTotalsDto(ITemplateCalendarCalculatedTotals templateCalendarTotals);
	}
}
