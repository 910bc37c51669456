/*
 * Carries a Type, ViewModelType, as read-only metadata for its implementer.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IViewModelMetadata
    {
        Type ViewModelType { get; }
    }
}
