/*
 * Read-only client model of a managed define. The constructor copies nine fields from a
 * ManagedDefineDto, and every property is get-only, so the values stay fixed once the object is
 * built.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;

public class ManagedDefineDataModel : IManagedDefineDataModel
{
    public ManagedDefineDataModel(ManagedDefineDto dto)
    {
        OrderNumber = dto.OrderNumber;
        Name = dto.Name;
        Description = dto.Description;
        Value = dto.Value;
        SpreadsheetNamedReference = dto.SpreadsheetNamedReference;
        TokenisedSpreadsheetNamedReference = dto.TokenisedSpreadsheetNamedReference;
        Reference = dto.Reference;
        SpreadsheetId = dto.SpreadsheetId;
        SpreadsheetValue = dto.SpreadsheetValue;
    }

    public int OrderNumber { get; }

    public string Name { get; }

    public string Description { get; }

    public decimal Value { get; }

    /// <summary>
    /// SpreadsheetValue is nullable, unlike Value, so a define with no spreadsheet value can be
    /// told apart from one whose value is zero.
    /// </summary>
    public decimal? SpreadsheetValue { get; }

    public Guid SpreadsheetId { get; }

    public string SpreadsheetNamedReference { get; }

    /// <summary>
    /// The tokenised reference is held alongside the plain SpreadsheetNamedReference, and both come
    /// straight from the DTO.
    /// </summary>
    public string TokenisedSpreadsheetNamedReference { get; }

    public string Reference { get; }

    public void UpdateValue(decimal value)
    {
    }

    public void Update(string name, string description)
    {
    }

    public void Update(string name, string description, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, string reference, Guid spreadsheetId)
    {
    }

    /// <summary>
    /// Delegate type matching the constructor, which ManagedDefinesDataModel calls once per DTO to
    /// build its Defines.
    /// </summary>
    public delegate ManagedDefineDataModel Factory(ManagedDefineDto dto);
}
