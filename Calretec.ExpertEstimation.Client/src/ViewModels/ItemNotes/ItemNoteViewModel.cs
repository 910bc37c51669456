/*
 * Wraps an item-note model for display and editing. Identity, dates and title are read from the
 * model, and Content writes through to it, raising a notification only when the text actually
 * changes.
 */
using System;
using Castle.Core.Internal;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ItemNotes;

public class ItemNoteViewModel : ValidatedModelBase, IIdentifiable
{
    private readonly ItemNoteModel _model;

    public ItemNoteViewModel(ItemNoteModel itemNoteModel)
    {
        this._model = itemNoteModel;
    }

    /// <summary>
    /// Only Id tolerates a null model, returning Guid.Empty; the other getters read the model
    /// directly.
    /// </summary>
    public Guid Id => this._model?.Id ?? Guid.Empty;
    public bool HasBeenModified => this._model.Modified != null;
    public string Title => this._model.CreateTitle();
    public DateTimeOffset CreatedDate => this._model.Created;
    public DateTimeOffset? ModifiedDate => this._model.Modified;

    public string Content
    {
        get => this._model.Content;
        set
        {
            // Ordinal comparison, so a case-only change such as "a" to "A" still counts as a
            // change and is written.
            if (string.Equals(this.Content, value, StringComparison.Ordinal))
            {
                return;
            }

            this._model.Content = value;
            this.NotifyOfPropertyChange(nameof(this.Content));
        }
    }
}
