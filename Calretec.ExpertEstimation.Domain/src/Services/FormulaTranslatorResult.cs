/*
 * Rewrites estimation formulas so that define names which cannot stand bare are wrapped in
 * brackets. ParenthesiseDefineReferences first looks for a local define declaration at the start
 * of the formula and brackets its name when needed. It then replaces each known invalid define
 * reference using the two lookups in DefineCache. Finally it reports the rewritten formula, and
 * any declared name, through FormulaTranslatorResult. InjectReferenceValues hands the work to a
 * string extension.
 */
using Calretec.ExpertEstimation.Exceptions;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class FormulaTranslatorDomainService : DomainService, IFormulaTranslatorDomainService
    {
        /// <summary>
        /// Matches a formula that starts with def(#, then a define name, a comma and the rest,
        /// ignoring case. The name is either one bracketed run without #, [ or ], or a run without
        /// #, [, ] or commas.
        /// </summary>
        private const string LocalDefineRegex = @"^def\(#(?<define>(?(?=[\[])[\[][^#\[\]]+[\]]|[^#\[\]\,]+)),(?<rest>.*)$";

        public FormulaTranslatorResult ParenthesiseDefineReferences(string formula, string[] sortedInvalidDefines, DefineCache defineCache)
        {
            if (String.IsNullOrWhiteSpace(formula))
            {
                return new FormulaTranslatorResult(formula);
            }

            Match defineDeclaration = Regex.Match(formula, LocalDefineRegex, RegexOptions.IgnoreCase);
            bool isLocalDefineDeclaration = defineDeclaration.Success;
            string newDefineName = String.Empty;

            if (isLocalDefineDeclaration)
            {
                newDefineName = defineDeclaration.Groups["define"].Value.Trim();

                //this is the first pair of quotes this should only affect those define names without a traditional ex
                //col or row
                bool containsQuotes = newDefineName.ContainsEx("[") || newDefineName.ContainsEx("]");

                // Brackets are stripped so the returned name is the bare define name, e.g. def(#[a
                // b],1) yields "a b".
                newDefineName = newDefineName.Replace("[", "").Replace("]", "");

                if (!newDefineName.IsUsableAsDefine())
                {
                    // The rewrite uses the captured name before trimming. A name already in
                    // brackets is kept as it is; otherwise it is wrapped, so an unusable name in
                    // def(#a b,1) becomes def(#[a b], 1). Both forms insert a space after the
                    // comma.
                    formula = Regex.Replace(formula, LocalDefineRegex, containsQuotes
                        ? "def(#${define}, ${rest}" : "def(#[${define}], ${rest}", RegexOptions.IgnoreCase);
                }
            }
            
             // Each replacement works on the formula as left by the earlier ones, so the order of
             // sortedInvalidDefines decides the result when references overlap. A name missing
             // from InvalidDefineReferenceByDefineName makes the indexer throw.
             foreach (string defineName in sortedInvalidDefines)
             {
                string invalidDefine = defineCache.InvalidDefineReferenceByDefineName[defineName];

                if (formula.ContainsEx(invalidDefine))
                {
                    formula = formula.Replace(invalidDefine, defineCache.BracketedInvalidDefinesByDefineName[defineName]);
                }
             }

            if (!isLocalDefineDeclaration)
            {
                return new FormulaTranslatorResult(formula);
            }

            return new FormulaTranslatorResult(formula, newDefineName);
        }

        public string InjectReferenceValues(string formula,
            Dictionary<string, IReferenceDefine> referencedDefines)
        {
            return formula.InjectReferenceValues(referencedDefines);
        }
        
        /// <summary>
        /// Adds the name of a leading define declaration to defines unless it is fully wrapped in
        /// brackets. It returns true whenever a declaration matched, even if nothing was added.
        /// </summary>
        private bool CheckFormulaForLocalDefine(string formula, ISet<string> defines)
        {
            Match defineDeclaration = Regex.Match(formula, LocalDefineRegex, RegexOptions.IgnoreCase);

            if (defineDeclaration.Success)
            {
                string define = defineDeclaration.Groups["define"].Value.Trim();

                if (define.Length > 0)
                {
                    if (define[0] != '[' || define[define.Length - 1] != ']')
                    {
                        defines.Add(define);
                    }
                }

                return true; 
            }

            return false;
        }
    }


    public class FormulaTranslatorResult
    {
        public FormulaTranslatorResult(string updatedFormula, string newDefineName = null)
        {
            UpdatedFormula = updatedFormula;
            NewDefineName = newDefineName;
        }

        public string UpdatedFormula { get; set; }
        public string NewDefineName { get; set; }
        /// <summary>
        /// A declaration whose name trims to empty, e.g. def(# ,1), leaves this false even though
        /// the regex matched.
        /// </summary>
        public bool NewDefineDeclaration => NewDefineName.IsNotNullOrWhiteSpace();
    }
}
