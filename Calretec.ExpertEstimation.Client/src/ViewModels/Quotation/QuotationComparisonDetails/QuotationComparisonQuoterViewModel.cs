using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonDetails
{
    /// <summary>
    /// One quoter of a quotation comparison in the comparison details grid. The editable property
    /// names match QuotationComparisonQuoterFields.
    /// </summary>
    public class QuotationComparisonQuoterViewModel : ValidatedModelBase, IIdentifiable
    {
        public QuotationComparisonQuoterViewModel(QuotationComparisonDetailsDto dto)
        {
            Id = dto.Id;
            UpdateFrom(dto);
        }

        /// <summary>
        /// Takes the quoter's values from the server's copy of them.
        /// </summary>
        public void UpdateFrom(QuotationComparisonDetailsDto dto)
        {
            QuotationComparisonId = dto.QuotationComparisonId;
            QuoterId = dto.QuoterId;
            Name = dto.Name;
            Notes = dto.Notes;
            QuoterFactor = dto.QuoterFactor;
        }

        public Guid Id { get; }

        public Guid QuotationComparisonId { get; private set; }

        public Guid QuoterId { get; private set; }

        public string Name { get; set; }

        public string Notes { get; set; }

        public decimal QuoterFactor { get; set; }
    }
}
