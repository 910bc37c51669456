using Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A pasted currency whose code the project already holds at other rates: the project's
    /// currency and the one the paste would bring.
    /// </summary>
    public class ProjectCurrencyResolutionDto
    {
        public ProjectCurrencyDataModel ExistingCurrency { get; set; }

        public ResourceCurrencyClipboardModel ResolvedCurrency { get; set; }
    }
}
