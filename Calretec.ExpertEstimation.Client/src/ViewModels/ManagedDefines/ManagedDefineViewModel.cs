/*
 * Holds one row of the managed defines grid. Its fields are copied from a ManagedDefineDto and
 * written back by ToDto, and a lock scope ties the row to the screen that built it. Link state is
 * read from the spreadsheet id and named reference. Linking and unlinking replace all four
 * spreadsheet fields together, then notify every binding at once.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// One row of a managed defines grid: a named value of a cost estimate, optionally linked to a
    /// named cell of a project spreadsheet (then its value comes from SpreadsheetValue on sync).
    /// </summary>
    public class ManagedDefineViewModel : ValidatedModelBase
    {
        /// <summary>
        /// The screens build rows through this delegate, passing their own LockScope with each dto.
        /// </summary>
        public delegate ManagedDefineViewModel Factory(Guid lockScope, ManagedDefineDto dto);

        public ManagedDefineViewModel(Guid lockScope, ManagedDefineDto dto)
        {
            LockScope = lockScope;
            // A null dto leaves every property at its default: OrderNumber 0, Value 0, empty
            // spreadsheet id, so the row is unlinked.
            if (dto == null)
            {
                return;
            }

            OrderNumber = dto.OrderNumber;
            Name = dto.Name;
            Description = dto.Description;
            Value = dto.Value;
            SpreadsheetValue = dto.SpreadsheetValue;
            SpreadsheetId = dto.SpreadsheetId;
            SpreadsheetNamedReference = dto.SpreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = dto.TokenisedSpreadsheetNamedReference;
            Reference = dto.Reference;
            IsBeingReferenced = dto.IsBeingReferenced;
        }

        public Guid LockScope { get; }

        public int OrderNumber { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public decimal Value { get; set; }

        public decimal? SpreadsheetValue { get; set; }

        public Guid SpreadsheetId { get; set; }

        public string SpreadsheetNamedReference { get; set; }

        public string TokenisedSpreadsheetNamedReference { get; set; }

        public string Reference { get; set; }

        /// <summary>
        /// True when a formula of the estimate uses this define.
        /// </summary>
        public bool IsBeingReferenced { get; set; }

        /// <summary>
        /// Both parts are required. A row with an id but an empty named reference, or a name with
        /// the empty Guid, counts as unlinked.
        /// </summary>
        public bool IsLinkedToSpreadsheet => SpreadsheetId != Guid.Empty && !string.IsNullOrEmpty(SpreadsheetNamedReference);

        public void LinkToSpreadsheet(Guid spreadsheetId, string namedReference, string tokenisedNamedReference, decimal? spreadsheetValue)
        {
            SpreadsheetId = spreadsheetId;
            SpreadsheetNamedReference = namedReference;
            TokenisedSpreadsheetNamedReference = tokenisedNamedReference;
            SpreadsheetValue = spreadsheetValue;
            // An empty property name tells bindings that all properties changed. That covers the
            // four set here and IsLinkedToSpreadsheet, which is derived from them.
            NotifyOfPropertyChange(string.Empty);
        }

        public void Unlink()
        {
            // The empty Guid and nulls make IsLinkedToSpreadsheet false and clear
            // SpreadsheetValue; Value keeps its number.
            LinkToSpreadsheet(Guid.Empty, null, null, null);
        }

        public ManagedDefineDto ToDto()
        {
            // LockScope is not sent. IsBeingReferenced is set through the initializer because the
            // constructor takes no such argument.
            return new ManagedDefineDto(OrderNumber, Name, Description, Value, SpreadsheetValue, SpreadsheetId,
                SpreadsheetNamedReference, TokenisedSpreadsheetNamedReference, Reference)
            {
                IsBeingReferenced = IsBeingReferenced
            };
        }
    }
}
