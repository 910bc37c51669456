/*
 * Declares a quotation resource with an id, a resource id, a line number and a settable, nullable
 * quoted quantity.
 */
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources;

public interface IQuotationResourceViewModel : IIdentifiable, IHaveAResourceId, IHaveALineNumber
{
    decimal? QuotedQuantity { get; set; }
}
