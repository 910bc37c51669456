using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources
{
    /// <summary>
    /// One resource line of a quotation comparison's resources grid, starting from the line's
    /// data model; the grid edits its resource and quoted quantity.
    /// </summary>
    public class QuotationResourceViewModel : ValidatedModelBase, IQuotationResourceViewModel
    {
        public QuotationResourceViewModel(QuotationComparisonResourceDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            ResourceId = model.ResourceId;
            QuotedQuantity = model.QuotedQuantity;
            LineNumber = model.LineNumber;
        }

        public QuotationComparisonResourceDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid? ResourceId { get; set; }

        public decimal? QuotedQuantity { get; set; }

        public int LineNumber { get; set; }
    }
}
