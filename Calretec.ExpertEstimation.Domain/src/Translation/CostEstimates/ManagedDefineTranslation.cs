/*
 * Translates a managed define between the entity, the domain model, the DTO and the re-insert
 * model. The DTO forms add a spreadsheet value slot, which ToDto leaves null and
 * ToDtoWithSpreadsheetValue fills, and the entity and domain overloads of each method build the
 * same result. Only the two ToDto methods are extension methods; the rest are called on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    /// <summary>
    /// Converts a single managed define between entity, domain model, DTO and re-insert forms,
    /// carrying the same eight fields each way.
    /// </summary>
    public static class ManagedDefineTranslation
    {
        /// <summary>
        /// The spreadsheet value, which sits between Value and SpreadsheetId in the DTO
        /// constructor, is always null here.
        /// </summary>
        public static ManagedDefineDto ToDto(this IManagedDefine define) =>
            new(define.OrderNumber, define.Name, define.Description, define.Value, null, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// Same mapping as the entity overload, read from the domain model.
        /// </summary>
        public static ManagedDefineDto ToDto(this IManagedDefineDomainModel define) =>
            new(define.OrderNumber, define.Name, define.Description, define.Value, null, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// As ToDto, with the value read from the linked spreadsheet (null when none was found).
        /// </summary>
        public static ManagedDefineDto ToDtoWithSpreadsheetValue(IManagedDefine define, decimal? spreadsheetValue) =>
            new(define.OrderNumber, define.Name, define.Description, define.Value, spreadsheetValue, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// For example, passing 12.5 gives a DTO identical to ToDto's, except that its spreadsheet
        /// value is 12.5 instead of null.
        /// </summary>
        public static ManagedDefineDto ToDtoWithSpreadsheetValue(IManagedDefineDomainModel define, decimal? spreadsheetValue) =>
            new(define.OrderNumber, define.Name, define.Description, define.Value, spreadsheetValue, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// The domain model constructor takes no spreadsheet value.
        /// </summary>
        public static IManagedDefineDomainModel ToDomainModel(IManagedDefine define) =>
            new ManagedDefineDomainModel(define.OrderNumber, define.Name, define.Description, define.Value, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// Any spreadsheet value the DTO carries is not read and is dropped.
        /// </summary>
        public static IManagedDefineDomainModel ToDomainModel(ManagedDefineDto define) =>
            new ManagedDefineDomainModel(define.OrderNumber, define.Name, define.Description, define.Value, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// The arguments follow the same order as the domain model constructor above.
        /// </summary>
        public static IManagedDefine ToEntity(IManagedDefineDomainModel define) =>
            new ManagedDefine(define.OrderNumber, define.Name, define.Description, define.Value, define.SpreadsheetId,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.Reference);

        /// <summary>
        /// The re-insert model takes Reference fifth and SpreadsheetId last, an order unlike the
        /// other constructors here, so positional edits need care.
        /// </summary>
        public static ManagedDefineReInsertModel ToReinsertModel(IManagedDefine define) =>
            new(define.OrderNumber, define.Name, define.Description, define.Value, define.Reference,
                define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.SpreadsheetId);

        /// <summary>
        /// A null list gives no defines.
        /// </summary>
        public static IEnumerable<IManagedDefine> FromReinsertModel(IEnumerable<ManagedDefineReInsertModel> defines) =>
            (defines ?? Enumerable.Empty<ManagedDefineReInsertModel>())
            .Select(d => new ManagedDefine(d.OrderNumber, d.Name, d.Description, d.Value, d.SpreadsheetId,
                d.SpreadsheetNamedReference, d.TokenisedSpreadsheetNamedReference, d.Reference))
            .ToArray();
    }
}
