/*
 * Calculates resource usage for one code set of a project. It takes a cancellation token, a
 * maximum group resource usage accumulation level and a caller-supplied list for project messages.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface ICodeAllocationCalculatorDomainService
    {
        CodeSetCodeAllocationValue CalculateCodeSetResourceUsage(Guid projectId, CancellationToken cancellationToken, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel, IList<ProjectMessage> projectMessages);
    }
}
