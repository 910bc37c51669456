/*
 * Builds a key for a set of usernames that ignores their order: the names are sorted, then joined
 * with "-+-", e.g. ["b","a"] gives "a-+-b".
 */
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ClientConversationExtensions
    {
        public static string CreateConversationHash(string[] requestUsernames)
        {
            var orderedUserNames = requestUsernames.OrderBy(n => n).ToArray();
            return string.Join("-+-", orderedUserNames);
        }
    }
}
