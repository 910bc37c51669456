/*
 * Hands the carbon profiles and resources from the resource-schedule part of a clipboard paste to
 * the carbon-profile conflict processing inherited from its base class, which writes into the
 * resource resolution decisions. Null arguments throw ArgumentNullException before anything is
 * read.
 */
using System;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public sealed class CarbonProfileResourceConflictExtractor : CarbonProfileResourceConflictExtractorBase, IResourceConflictExtractor
{
    public CarbonProfileResourceConflictExtractor(IAllCarbonProfilesConflictExtractor carbonProfileConflictExtractor, ICarbonProfileQueryService queryService, ICurrentProjectInformationProvider currentProjectInformationProvider) : base(carbonProfileConflictExtractor, queryService, currentProjectInformationProvider)
    {
    }

    /// <summary>
    /// Overrides the base ordering value with 9, which is higher than the 7 of CodeSets and the 4
    /// of Currencies.
    /// </summary>
    public override int ProcessOrder => 9;

    public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
    {
        if (models is null)
        {
            throw new ArgumentNullException(nameof(models));
        }

        if (result is null)
        {
            throw new ArgumentNullException(nameof(result));
        }

        // Only ResourceScheduleDetails is passed on, so the code schedule part of the clipboard
        // plays no part here.
        Process(models.ResourceScheduleDetails.CarbonProfiles, models.ResourceScheduleDetails.Resources, result);
    }
}
