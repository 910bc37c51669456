/*
 * A lockable quotation comparison resources view model that exposes its bindable resource items
 * and a settable read-only flag.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources
{
    public interface IAmAQuotationComparisonResourcesViewModel : ICanBeLocked
    {
        BindableCollectionEx<QuotationResourceViewModel> Items { get; }

        bool IsReadOnly { get; set; }
    }
}
