/*
 * Four checks on a request that moves codes to new parents, each returning an empty list when it
 * passes or a single ResponseMessage carrying one of the constant texts when it fails. Target
 * parent ids use Guid.Empty to mean the root level. The methods share no state and read only their
 * arguments, so their order does not matter. Null arguments throw ArgumentNullException rather
 * than producing a message.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using Calretec.ExpertEstimation.WebServices.Code;

    public class CodeValidatorDomainService : DomainService, ICodeValidatorDomainService
    {
        public const string ErrorMovingMisallocationToRoot = "Unable to move Misallocation code to Root";

        public const string ErrorMovingUnderMisallocationMessage = "Unable to move codes as Misallocations cannot have sub-codes.";

        public const string ErrorDueToNameConflictMessage = "Unable to move codes as this will cause a conflict with the names.";

        public const string ErrorNonExistantParentMessage = "Unable to move codes as the code level no longer exists.";

        /// <summary>
        /// Each pair holds a code being moved and the id of its new parent.
        /// </summary>
        public IEnumerable<ResponseMessage> NoReParentingMisallocationToRoot(List<KeyValuePair<ICode, Guid>> codeUpdateInfo)
        {
            if (codeUpdateInfo == null)
            {
                throw new ArgumentNullException("codeUpdateInfo");
            }

            // Matching is by the calvetro, case-sensitive name "Misallocation", whatever the code's
            // current parent, and at most one message is added however many pairs match.
            var errors = new List<ResponseMessage>();
            if (codeUpdateInfo.Any(i => i.Key.Name == "Misallocation" && i.Value == Guid.Empty))
            {
                errors.Add(new ResponseMessage { ErrorMessage = ErrorMovingMisallocationToRoot });
            }

            return errors;
        }

        public IEnumerable<ResponseMessage> NoAssignmentToMisallocation(List<KeyValuePair<ICode, Guid>> codeUpdateInfo, IEnumerable<ICode> items)
        {
            if (codeUpdateInfo == null)
            {
                throw new ArgumentNullException("codeUpdateInfo");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            var errors = new List<ResponseMessage>();

            // Only a root-level Misallocation counts, so a code with that name deeper in the tree
            // is ignored. If several exist, the first in items is used.
            var misallocationCode = items.FirstOrDefault(i => i.Name == "Misallocation" && i.ParentId == Guid.Empty);

            // The check fails when any pair targets that code's id, and passes when items has no
            // such code. For example, moving two codes under the root Misallocation's id still
            // gives one message.
            if (misallocationCode != null && codeUpdateInfo.Any(updates => updates.Value == misallocationCode.Id))
            {
                errors.Add(new ResponseMessage { ErrorMessage = ErrorMovingUnderMisallocationMessage });
            }

            return errors;
        }

        /// <summary>
        /// Keys are parent ids and values are the child names under that parent. Each list is
        /// checked on its own, so the same name under two different parents is no conflict.
        /// </summary>
        public IEnumerable<ResponseMessage> NoNamingConflict(Dictionary<Guid, List<string>> childNameForParentId)
        {
            if (childNameForParentId == null)
            {
                throw new ArgumentNullException(nameof(childNameForParentId));
            }

            // A null list throws with the parameter name "childNameForParentId.List<string>"
            // instead of failing inside the grouping below.
            if (childNameForParentId.Any(item => item.Value == null))
            {
                throw new ArgumentNullException(nameof(childNameForParentId) + ".List<string>");
            }

            var errors = new List<ResponseMessage>();

            // True only when some parent's list holds the same name twice, for example "A", "B",
            // "A"; comparison is calvetro and case-sensitive, and an empty dictionary passes.
            if (childNameForParentId.Where(names => names.Value.GroupBy(name => name).Any(g => g.Count() > 1)).SelectMany(names => names.Value.GroupBy(name => name).Select(i => i.Key)).ToArray().Any())
            {
                errors.Add(new ResponseMessage { ErrorMessage = ErrorDueToNameConflictMessage });
            }

            return errors;
        }

        public IEnumerable<ResponseMessage> ParentsExist(UpdateCodeParentsIdRequestDto codeSetRequest, IEnumerable<ICode> items)
        {
            if (codeSetRequest == null)
            {
                throw new ArgumentNullException(nameof(codeSetRequest));
            }

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            var errors = new List<ResponseMessage>();
            // The root needs no matching code, so it is always an allowed target.
            var rootLevel = Guid.Empty;

            // Every target must be the root or the Id of some code in items. A single unknown id
            // gives one message, and an empty ParentMapping passes. items is scanned again for
            // each entry.
            if (!codeSetRequest.ParentMapping.All(request => request.Value == rootLevel || items.Any(code => code.Id == request.Value)))
            {
                errors.Add(new ResponseMessage { ErrorMessage = ErrorNonExistantParentMessage });
            }

            return errors;
        }
    }
}
