/*
 * A read-only sequence of question defines, as held by a cost estimate.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces.CostEstimates
{
    public interface IQuestionDefinesDomainModel
    {
        IEnumerable<IQuestionDefineDomainModel> Defines { get; }
    }
}
