/*
 * Declares the provider contract for resource calculation templates. It returns all templates or
 * one by id, the penalty rate classifications of a calculation sheet, and the calendar lines of a
 * template. Classifications and calendar lines each have a matching lock id call that takes the
 * same Guid key.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;

public interface IResourceCalculationTemplatesProvider : IProjectModelDataProvider
{
  BindableCollectionEx<ResourceCalculationTemplateViewModel> GetTemplates();
  ResourceCalculationTemplateViewModel GetTemplate(Guid id);
  Guid GetPenaltyRateClassificationsLockId(Guid calculationSheetId);
  BindableCollectionEx<PenaltyRateClassificationViewModel> GetPenaltyRateClassifications(Guid calculationSheetId);
  BindableCollectionEx<TemplateCalendarLineViewModel> GetTemplateCalendarLines(Guid templateId);
  Guid GetTemplateCalendarLockId(Guid templateId);
}
