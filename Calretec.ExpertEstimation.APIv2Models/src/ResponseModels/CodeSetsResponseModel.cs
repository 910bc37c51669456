/*
 * Wraps all code sets of one project as a response. The constructor rejects a null collection,
 * sets ProjectId and turns the dtos into an array of CodeSetResponseModel.
 */
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CodeSetsResponseModel : EntityResponseModel
    {
        public CodeSetsResponseModel()
        {
        }

        public CodeSetResponseModel[] Items { get; set; }

        public CodeSetsResponseModel(
            Guid projectId,
            IReadOnlyCollection<CodeSetDto> dtos)
        {
            if (dtos == null)
            {
                throw new ArgumentNullException(nameof(dtos));
            }
            ProjectId = projectId;
            // ToArray runs the deferred Create once, so Items holds fixed instances in dto order.
            Items = CodeSetResponseModel.Create(dtos).ToArray();
        }
    }
}
