/*
 * Summary row for the project root. It is the one subclass here whose name comes from the caller.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    [ProtoContract]
    [DataContract]
    public class ProjectRootSummaryItemDto : SummaryItemDto
    {
        /// <summary>
        /// Resolves to the base type's protected parameterless constructor, so Name stays null
        /// instead of empty.
        /// </summary>
        public ProjectRootSummaryItemDto()
        {
        }

        public ProjectRootSummaryItemDto(string name)
            : base(name)
        {
        }
    }
}
