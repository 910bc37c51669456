/*
 * Converts a resource into a clipboard model of a type T chosen by the caller; T must derive from
 * ResourceClipboardModel and have a parameterless constructor.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IResourceClipboardDomainService
    {
        T ToClipboardModel<T>(Guid projectId, IResource resource) where T : ResourceClipboardModel, new();
        /// <summary>
        /// Same conversion, with a ProjectSource added.
        /// </summary>
        T ToClipboardModel<T>(Guid projectId, IResource resource, ProjectSource source) where T : ResourceClipboardModel, new();
    }
}
