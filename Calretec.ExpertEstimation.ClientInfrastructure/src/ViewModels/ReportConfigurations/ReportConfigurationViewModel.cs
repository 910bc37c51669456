/*
 * Wraps a ReportConfigurationDto for the client, exposing its id, name, model type, serialized
 * model and report view model type as read-only properties that read through to the DTO on each
 * access.
 */
#region Using Directives

using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

#endregion

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ReportConfigurations
{
    public class ReportConfigurationViewModel : ValidatedModelBase
    {
        public ReportConfigurationViewModel(ReportConfigurationDto dto)
        {
            Dto = dto;
        }

        public ReportConfigurationDto Dto { get; }
        public Guid Id => Dto.Id;
        public string ConfigurationName => Dto.Name;
        public string ModelType => Dto.ModelType;
        public string SerializedModel => Dto.SerializedModel;
        public string ReportViewModelType => Dto.ReportViewModelType;
    }
}
