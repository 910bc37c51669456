/*
 * Returns the simple name of a reflected method's declaring type and the method's name as a pair,
 * using unknown when there is no declaring type and returning null for a null method.
 */
using System;
using System.Reflection;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class ErrorReportingHelpers
    {
        public static Tuple<String, String> GetCallingMethodAndType(MethodBase callingMethod)
        {
            if (callingMethod == null)
            {
                return null;
            }

            var type = callingMethod.DeclaringType != null
                ? callingMethod.DeclaringType.Name
                : "unknown";
            var method = callingMethod.Name;

            return new Tuple<string, string>(type, method);
        }
    }
}
