/*
 * Builds delimited display paths for a code by walking up its parent chain through a dictionary of
 * codes keyed by id. Both public methods share one private walk that yields ancestors nearest
 * first. They then reverse that order so the root comes first, and join the names with the
 * delimiter, which is '.' unless another is passed.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class CodeExtensions
    {
        private const char Delimiter = '.';

        public static string GetCodePath(this ICode code, IDictionary<System.Guid, ICode> codesById, char delimiter = Delimiter)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            IEnumerable<ICode> path = GetCodePathElements(code, codesById);

            return string.Join(delimiter.ToString(), path.Reverse().Select(i => i.Name));
        }

        public static string GetCodeNameWithPath(this ICode code, IDictionary<System.Guid, ICode> codesById, char delimiter = Delimiter)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            // With code C under B under A, this list is C, B, A, which gives "A.B.C", while
            // GetCodePath on C gives only "A.B".
            List<ICode> list = new List<ICode> { code };
            list.AddRange(GetCodePathElements(code, codesById));

            return string.Join(delimiter.ToString(), list.AsEnumerable().Reverse().Select(i => i.Name));
        }

        /// <summary>
        /// Collects ancestors from the immediate parent upward and leaves out the code itself. The
        /// walk stops at a Guid.Empty parent id or at a parent id absent from the dictionary, so a
        /// broken link gives a shorter path rather than an error.
        /// </summary>
        private static IEnumerable<ICode> GetCodePathElements(ICode code, IDictionary<System.Guid, ICode> codesById)
        {
            List<ICode> path = new List<ICode>();

            ICode current = code;

            while (current.ParentId != Guid.Empty)
            {
                if (!codesById.TryGetValue(current.ParentId, out var parent))
                {
                    break;
                }

                current = parent;

                path.Add(current);
            }

            return path;
        }
    }
}
