/*
 * Extends the generic row validator for resource-to-carbon-profile assignment rows. It exposes two
 * name-keyed dictionaries, one of resource models and one of carbon profile data models, against
 * which the names in imported rows can be matched.
 */
using FluentValidation.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Services.Resources
{
  // This service is for validating Excel data before import only.
  public interface IResourceCarbonProfileAssignmentValidationService : IRowValidationService<ResourceCarbonProfileAssignmentRow>
  {
    IReadOnlyDictionary<string, ResourceModel> ResourcesByName { get; }
    IReadOnlyDictionary<string, CarbonProfileDataModel> CarbonProfilesByName { get; }
  }
}
