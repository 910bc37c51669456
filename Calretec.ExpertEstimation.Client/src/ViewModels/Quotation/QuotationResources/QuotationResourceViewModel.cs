using System;
using Calretec.ExpertEstimation.Client.Providers;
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
        private readonly IResourceProvider _resourceProvider;

        public delegate QuotationResourceViewModel Factory(QuotationComparisonResourceDataModel model);

        public QuotationResourceViewModel(QuotationComparisonResourceDataModel model, IResourceProvider resourceProvider)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            _resourceProvider = resourceProvider;
            ResourceId = model.ResourceId;
            QuotedQuantity = model.QuotedQuantity;
            LineNumber = model.LineNumber;
        }

        public QuotationComparisonResourceDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid? ResourceId { get; set; }

        /// <summary>
        /// The name of the line's resource in the project; null when it has none.
        /// </summary>
        public string ResourceName => ResourceId.HasValue ? _resourceProvider?.GetModelById(ResourceId.Value)?.Name : null;

        public decimal? QuotedQuantity { get; set; }

        public int LineNumber { get; set; }
    }
}
