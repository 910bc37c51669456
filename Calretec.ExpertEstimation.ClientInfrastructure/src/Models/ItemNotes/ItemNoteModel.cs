/*
 * Client model of an item note. It copies identity, text, priority and audit fields from an
 * ItemNoteDto, and it also holds two link counts that the DTO constructor does not set.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

public class ItemNoteModel : IModel
{
    public ItemNoteModel()
    {
    }

    public ItemNoteModel(ItemNoteDto dto)
    {
        Id = dto.Id;
        Title = dto.Title;
        Content = dto.Content;
        Priority = dto.Priority;
        Created = dto.Created;
        CreatedBy = dto.CreatedBy;
        Modified = dto.Modified;
        ModifiedBy = dto.ModifiedBy;
    }

    /// <summary>
    /// Id has a private setter, so it is fixed by the DTO constructor and stays Guid.Empty when the
    /// parameterless constructor is used.
    /// </summary>
    public Guid Id { get; private set; }

    public string Title { get; set; }

    public string Content { get; set; }

    public int Priority { get; set; }

    public DateTimeOffset Created { get; set; }

    public string CreatedBy { get; set; }

    public DateTimeOffset? Modified { get; set; }

    public string ModifiedBy { get; set; }

    public int DirectCostItemLinkCount { get; set; }

    public int OverheadCostItemLinkCount { get; set; }

    /// <summary>
    /// The title shown for the note: its own title, or who created it and when when it has none.
    /// </summary>
    public string CreateTitle()
    {
        // Title is used unless it is null, empty or whitespace. Otherwise the result is CreatedBy
        // plus Created in the general short format, trimmed so that an empty CreatedBy leaves no
        // leading space.
        return string.IsNullOrWhiteSpace(Title) ? $"{CreatedBy} {Created:g}".Trim() : Title;
    }

    /// <summary>
    /// Delegate type for creating a note model from a DTO, and its signature matches the DTO
    /// constructor.
    /// </summary>
    public delegate ItemNoteModel Factory(ItemNoteDto dto);
}
