/*
 * Wraps a project's resource currency string in its clipboard model.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IResourceCurrencyClipboardDomainService
    {
        ResourceCurrencyClipboardModel ToClipboardModel(Guid projectId, string resourceCurrency);
    }
}
