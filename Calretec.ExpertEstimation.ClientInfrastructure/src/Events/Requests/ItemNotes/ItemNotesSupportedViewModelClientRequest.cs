/*
 * Scoped request with a slot for an ISupportItemNotes view model, null until assigned. The
 * constructor also sets MustBeHandled to false.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ItemNotes;
public class ItemNotesSupportedViewModelClientRequest : ScopedClientRequestBase
{
    public ItemNotesSupportedViewModelClientRequest(Guid scopeId) : base(scopeId)
    {
        MustBeHandled = false;
    }

    public ISupportItemNotes SupportedViewModel { get; set; }
}
