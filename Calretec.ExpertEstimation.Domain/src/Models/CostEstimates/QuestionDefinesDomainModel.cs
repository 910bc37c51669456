/*
 * Holds a list of question defines that starts empty or as a ToList copy of a given sequence, so
 * later changes to that sequence do not reach it; no method here changes the list.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
   public class QuestionDefinesDomainModel: IQuestionDefinesDomainModel
   {
      private readonly List<IQuestionDefineDomainModel> _defines;

      public QuestionDefinesDomainModel()
      {
         _defines = new List<IQuestionDefineDomainModel>();
      }

      public QuestionDefinesDomainModel(IEnumerable<IQuestionDefineDomainModel> defines)
      {
         _defines = defines.ToList();
      }

      public IEnumerable<IQuestionDefineDomainModel> Defines => _defines;
   }
}
