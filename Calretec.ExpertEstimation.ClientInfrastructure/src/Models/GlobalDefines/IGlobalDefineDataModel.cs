/*
 * Describes one global define with read-only name, sort order, text fields and a decimal Value,
 * spreadsheet fields (a Guid, a named reference and a nullable value), and a settable Id and
 * IsReferenced flag.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines
{
    public interface IGlobalDefineDataModel : IDataModel
    {
        Guid Id { get; set; }
        string Name { get; }
        int SortOrder { get; }
        string Description { get; }
        string Reference { get; }
        string Category { get; }
        decimal Value { get; }
        Guid SpreadsheetId { get; }
        string SpreadsheetNamedReference { get; }
        decimal? SpreadsheetValue { get; }
        bool IsReferenced { get; set; }
    }
}
