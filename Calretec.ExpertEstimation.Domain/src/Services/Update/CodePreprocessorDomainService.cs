/*
 * Works out, before codes are re-parented, what each destination parent's child names would be,
 * and pairs each moved code with its new parent. Both methods read the same request, whose
 * ParentMapping maps a code Id (key) to its destination parent Id (value). Both look codes up by
 * Id in the caller's full allCodes list, and mapping keys that match no code are skipped.
 */
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;
using System;
using System.Collections.Generic;
using System.Linq;

 namespace Calretec.ExpertEstimation.Domain.Services.Update
{

    public class CodePreprocessorDomainService : DomainService, ICodePreprocessorDomainService
    {

        /// <summary>
        /// When Codes are moved under another Code, we have to check in advance, or else unique constraint will be violated
        /// </summary>
        /// <returns>An empty list for each ParentId, and filled with names for every Parent that will conflict</returns>
        public Dictionary<Guid, List<string>> GetChildNames(UpdateCodeParentsIdRequestDto updateCodeParentsIdRequest, List<ICode> allCodes)
        {
            Dictionary<Guid, List<string>> childNamesPerDestinationParentIdDictionary = new Dictionary<Guid, List<string>>();

            if (updateCodeParentsIdRequest == null)
            {
                throw new ArgumentNullException(nameof(updateCodeParentsIdRequest));
            }
            if (updateCodeParentsIdRequest.ParentMapping == null)
            {
                throw new ArgumentNullException(nameof(updateCodeParentsIdRequest.ParentMapping));
            }
            if (allCodes == null)
            {
                throw new ArgumentNullException(nameof(allCodes));
            }

            // A destination's list is seeded only the first time that destination is seen, so
            // several codes moving to one parent all append to the same list.
            foreach (KeyValuePair<Guid, Guid> updateRequest in updateCodeParentsIdRequest.ParentMapping)
            {
                if (!childNamesPerDestinationParentIdDictionary.ContainsKey(updateRequest.Value))
                {
                    // Excludes every code moved by the request, so codes leaving this parent are not
                    // counted and codes moving here are counted only once, when their names are added below.
                    childNamesPerDestinationParentIdDictionary[updateRequest.Value] =
                        allCodes
                            .Where(c => c.ParentId == updateRequest.Value && !updateCodeParentsIdRequest.ParentMapping.ContainsKey(c.Id))
                            .Select(c => c.Name)
                            .ToList(); ;
                }

                // Example: parent P holds A and B, and the mapping moves X (named "A") to P and
                // moves B elsewhere. P's list is [A] from its remaining children, then becomes [A,
                // A] here, showing the repeated name.
                ICode codeToBeMoved =
                        allCodes
                        .FirstOrDefault(c => c.Id == updateRequest.Key);
                // An Id missing from allCodes adds no name, but its destination still keeps the
                // entry made above.
                if (codeToBeMoved != null)
                {
                    childNamesPerDestinationParentIdDictionary[updateRequest.Value].Add(codeToBeMoved.Name);
                }
            }
            return childNamesPerDestinationParentIdDictionary;
        }

        /// <summary>
        /// Returns each moved code with its destination parent Id, in ParentMapping's enumeration
        /// order. Entries whose key matches no code are dropped without notice, so the result can
        /// be shorter than the mapping. Each entry scans allCodes linearly.
        /// </summary>
        public List<KeyValuePair<ICode, Guid>> GetCodeUpdateInfo(UpdateCodeParentsIdRequestDto updateCodeParentsIdRequest, List<ICode> allCodes)
        {
            if (updateCodeParentsIdRequest == null)
            {
                throw new ArgumentNullException(nameof(updateCodeParentsIdRequest));
            }
            if (updateCodeParentsIdRequest.ParentMapping == null)
            {
                throw new ArgumentNullException(nameof(updateCodeParentsIdRequest.ParentMapping));
            }
            if (allCodes == null)
            {
                throw new ArgumentNullException(nameof(allCodes));
            }

            return new List<KeyValuePair<ICode, Guid>>(
                    updateCodeParentsIdRequest
                    .ParentMapping
                    .Select(updateRequest => new
                    {
                        updateRequest,
                        code =
                        allCodes
                        .FirstOrDefault(c => c.Id == updateRequest.Key)
                    })
                    .Where(a => a.code != null)
                    .Select(a => new KeyValuePair<ICode, Guid>(a.code, a.updateRequest.Value)));

        }

    }
}
