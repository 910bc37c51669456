/*
 * Holds a managed define: a named decimal value with its position in the grid, a description, a
 * reference, and a link to a spreadsheet and a named reference within it. The name, description,
 * order number, reference and tokenised named reference are fixed at construction. The value,
 * spreadsheet id and named reference can be replaced through the Update methods.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class ManagedDefineDomainModel : Calretec.ExpertEstimation.Interfaces.CostEstimate.IManagedDefineDomainModel
    {
        public ManagedDefineDomainModel(int orderNumber, string name, string description, decimal value,
            Guid spreadsheetId, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference,
            string reference)
        {
            OrderNumber = orderNumber;
            Name = name;
            Description = description;
            Value = value;
            SpreadsheetId = spreadsheetId;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;
            Reference = reference;
        }

        /// <summary>
        ///     Represents the position in the managed defines grid
        /// </summary>
        public int OrderNumber { get; }

        public string Name { get; }

        public string Description { get; }

        public decimal Value { get; private set; }

        public Guid SpreadsheetId { get; private set; }

        public string SpreadsheetNamedReference { get; private set; }

        public string TokenisedSpreadsheetNamedReference { get; }

        public string Reference { get; }

        /// <summary>
        /// The Update methods assign unconditionally: there is no check for an unchanged value, no
        /// validation and no raised fact, unlike the setters on the cost estimate line and metric
        /// models.
        /// </summary>
        public void UpdateSpreadsheetId(Guid spreadsheetId)
        {
            SpreadsheetId = spreadsheetId;
        }

        public void UpdateSpreadsheetNamedReference(string spreadsheetNamedReference)
        {
            SpreadsheetNamedReference = spreadsheetNamedReference;
        }

        public void UpdateValue(decimal value)
        {
            Value = value;
        }
    }
}
