/*
 * Yields, as known types, every public non-abstract type in the assembly that defines Message and
 * derives from Message, directly or indirectly. The provider argument is never read.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    public static class MessageTypesResolver
    {
        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            // Where is deferred, so the assembly scan reruns on each enumeration.
            var messageTypes = typeof(Message).Assembly
                                              .GetExportedTypes()
                                              .Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(Message)));
            return messageTypes;
        }
    }
}
