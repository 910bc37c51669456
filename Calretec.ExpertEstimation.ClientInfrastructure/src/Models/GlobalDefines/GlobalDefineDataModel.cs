/*
 * Editable client model of a global define: a named decimal value with a reference, category, sort
 * order and optional spreadsheet link. The parameterless constructor gives a new define a fresh
 * Guid, while the DTO constructor fills the properties through DataModelToDtoTranslation.MapFrom
 * instead.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Translation;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

public class GlobalDefineDataModel : IGlobalDefineDataModel
{
    /// <summary>
    /// Description and SpreadsheetNamedReference start empty rather than null, whereas Name,
    /// Reference and Category start null unless they are mapped.
    /// </summary>
    public string Description { get; set; } = string.Empty;

    public string SpreadsheetNamedReference { get; set; } = string.Empty;

    public GlobalDefineDataModel()
    {
        Id = Guid.NewGuid();
    }

    public GlobalDefineDataModel(GlobalDefineDto dto)
    {
        DataModelToDtoTranslation.MapFrom(this, dto);
    }

    public Guid Id { get; set; }

    public int SortOrder { get; set; }
    
    public string Name { get; set; }
    
    public string Reference { get; set; }
    public string Category { get; set; }

    public decimal Value { get; set; }

    public Guid SpreadsheetId { get; set; }

    public decimal? SpreadsheetValue { get; set; }

    public bool IsReferenced { get; set; }
}
