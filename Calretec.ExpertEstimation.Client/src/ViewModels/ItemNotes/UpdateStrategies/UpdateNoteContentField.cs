/*
 * Sends rich-text note content to the item-notes command service, one request per note. The
 * attribute registers it for ItemNoteFields.NoteContent, which is how the notes panel finds it
 * among its update strategies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.Enums.ItemNotes;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.ItemNotes.UpdateStrategies;

[UpdateStrategy(typeof(ItemNoteFields), ItemNoteFields.NoteContent)]
public class UpdateNoteContentField : UpdateStrategy<ItemNoteViewModel, ItemNoteFields>
{
    private readonly IItemNotesCommandService _itemNotesCommandService;

    public UpdateNoteContentField(IItemNotesCommandService itemNotesCommandService)
    {
        this._itemNotesCommandService = itemNotesCommandService;
    }

    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Reviewed")]
    public override void Update(Guid lockScope, ItemNoteViewModel[] items, ItemNoteFields field, object[] values, object[] oldValues)
    {
        // Items and values are paired by index. An entry whose value is not a string, including
        // null, is skipped, so no request is sent for it.
        for (int i = 0; i < items.Length; i++)
        {
            if (values[i] is not string content)
            {
                continue;
            }

            this._itemNotesCommandService.UpdateItemNoteContent(new UpdateItemNoteContentRequest
            {
                NoteId = items[i].Id,
                Content = content,
            });
        }
    }
}
