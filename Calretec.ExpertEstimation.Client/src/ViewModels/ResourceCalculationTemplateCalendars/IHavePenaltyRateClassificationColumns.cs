/*
 * Keeps a set of columns in step with penalty rate classifications: add and rename take the
 * classification, while remove takes only its id. Each column view model holds a settable id and
 * name.
 */
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    public interface IHavePenaltyRateClassificationColumns
    {
        void AddPenaltyRateClassificationColumn(IPenaltyRateClassificationViewModel classification);

        void RemovePenaltyRateClassificationColumn(System.Guid classificationId);

        void RenamePenaltyRateClassificationColumn(IPenaltyRateClassificationViewModel classification);
    }

    public interface IPenaltyRateClassificationColumnViewModel
    {
        System.Guid Id { get; set; }

        string Name { get; set; }
    }
}
