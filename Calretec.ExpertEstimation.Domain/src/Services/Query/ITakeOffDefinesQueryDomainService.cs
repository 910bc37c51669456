/*
 * Declares read-only take-off define lookups keyed by project id, some also narrowed by a take-off
 * or take-off set id, and returns DTOs, global variables or token metadata arrays.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Calculations.ExpressionLanguage.Functions;
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
    using WebServices.TakeOff;

    using System;
    using Calretec.ExpertEstimation.Dtos;
    
    public interface ITakeOffDefinesQueryDomainService
    {
        TakeOffDefineListResponse GetTakeOffDefines(Guid projectId);

        GlobalVariables GetTakeOffDefineGlobalVariables(Guid projectId);

        DefineTokenMetadataDto[] GetTakeOffDefineFunctionMetadata(Guid projectId);

        /// <summary>
        /// This overload adds a take-off id and returns a single TakeOffDefineListDto, not the
        /// TakeOffDefineListResponse of the project-only overload.
        /// </summary>
        TakeOffDefineListDto GetTakeOffDefines(Guid projectId, Guid takeOffId);

        /// <summary>
        /// Besides the two ids it takes an UpdateTakeOffDto and a take-off set reference name.
        /// </summary>
        ProrataEligibleItemDto[] GetItemsEligibileForProrata(Guid projectId, Guid takeOffSetId, UpdateTakeOffDto updateTakeOffDto, string takeOffSetReferenceName);
    }
}
