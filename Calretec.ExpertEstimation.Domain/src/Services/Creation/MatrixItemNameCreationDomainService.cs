/*
 * Builds a matrix item name from its vertical and horizontal indices, for example "V: 2 H: 3", and
 * passes it with the names already in use to ToUniqueString to get the returned name.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class MatrixItemNameCreationDomainService : DomainService, IMatrixItemNameCreateDomainService
    {
        public string MatrixItemNameGenerator(int vertical, int horizontal, string[] matrixItemNames)
        {
            var familyNames = new List<string>();
            // A null name array is treated as an empty list of existing names.
            if (matrixItemNames != null)
            {
                familyNames.AddRange(matrixItemNames);
            }
            var indexedName = string.Format("V: {0} H: {1}", vertical, horizontal);
            return indexedName.ToUniqueString(familyNames);
        }
    }
}
