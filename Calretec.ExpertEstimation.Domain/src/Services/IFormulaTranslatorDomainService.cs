/*
 * Declares formula rewriting. One method parenthesises define references using sorted invalid
 * define names and a DefineCache. The other injects values from string-keyed referenced defines.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IFormulaTranslatorDomainService
    {
        FormulaTranslatorResult ParenthesiseDefineReferences(string formula, string[] sortedInvalidDefines, DefineCache defineCache);
        string InjectReferenceValues(string formula, Dictionary<string, IReferenceDefine> referencedDefines);
    }
}
