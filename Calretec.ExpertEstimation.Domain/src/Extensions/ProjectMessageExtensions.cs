/*
 * Flattens a project message into a ProjectMessageDto, copying its fields one to one and turning
 * the elements it generates into element DTOs.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.ProjectMessageTypes;
    using System.Linq;

    public static class ProjectMessageExtensions
    {
        public static ProjectMessageDto ToDto(this ProjectMessage projectMessage)
        {
            // Source fills both Source and CalculationSource. OriginalProjectMessageTypeName is
            // the runtime type's name, which can be a subclass name. GenerateElements runs once
            // here and its results are materialized into a list, with DecimalToFormatWith becoming
            // FormattingDecimal.
            return new ProjectMessageDto
            {
                CostEstimateLineNumber = projectMessage.CostEstimateLineNumber,
                Details = projectMessage.Details,
                Level = projectMessage.Level,
                ViewTarget = projectMessage.ViewTarget,
                ViewAction = projectMessage.ViewAction,
                Message = projectMessage.Message,
                EntityId = projectMessage.EntityId,
                ChildEntityId = projectMessage.ChildEntityId,
                EntityName = projectMessage.EntityName,
                ChildEntityName = projectMessage.ChildEntityName,
                Source = projectMessage.Source,
                CalculationSource = projectMessage.Source,
                ConsolidateSimilarMessages = projectMessage.ConsolidateSimilarMessages,
                OriginalProjectMessageTypeName = projectMessage.GetType().Name,
                ProjectMessageElements = projectMessage.GenerateElements().Select(i => new ProjectMessageElementDto
                {
                    Order = i.Order,
                    MessageElement = i.MessageElement,
                    FormattingDecimal = i.DecimalToFormatWith
                }).ToList()
            };
        }
    }
}
