/*
 * Reads a formula's end: the trailing name fragment, and the name of the innermost unclosed call
 * with the zero-based index of its current argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public static class FunctionExtensions
    {
        public static string GetPartialFunctionName(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return string.Empty;
            // Keeps the trailing run of letters, digits, '_', '%', '#' or '.', so "SUM(A1+%Ro"
            // gives "%Ro".
            return new string(
                text
                .Reverse()
                .TakeWhile(c => char.IsLetter(c) || char.IsDigit(c) || c == '_' || c == '%' || c == '#' || c == '.')
                .Reverse()
                .ToArray()
            );
        }

        /// <summary>
        /// For "IF(A&gt;1,MAX(B,C" the backward scan counts one depth-zero comma and reaches MAX's
        /// unmatched '(' at depth -1; it then collects X, A and M and returns "MAX" with
        /// parameterIndex 1.
        /// </summary>
        public static string GetCurrentFunctionContext(string formula, out int parameterIndex)
        {
            parameterIndex = 0;
            int level = 0;
            List<char> chs = new List<char>();
            foreach (char c in formula.Reverse())
            {
                if (level == 0 && c == ',')
                    parameterIndex++;
                else
                {
                    if (level < 0)
                    {
                        // At negative depth, letters and '%' build the name, and the next other
                        // character ends the scan.
                        if (char.IsLetter(c) || c == '%')
                        {
                            chs.Add(c);
                            continue;
                        }
                    }
                    if (chs.Count > 0)
                        break;
                    if (c == ')')
                        level++;
                    else if (c == '(')
                        level--;
                }
            }
            if (chs.Count > 0)
            {
                chs.Reverse();
                return new string(chs.ToArray());
            }
            // -1 and null mean no enclosing call was found.
            parameterIndex = -1;
            return null;
        }
    }
}
