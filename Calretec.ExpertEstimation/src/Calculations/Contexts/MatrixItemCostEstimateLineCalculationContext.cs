/*
 * Resolves variables for one line of a matrix item cost estimate, adding the item's row and column
 * to what the base line context resolves. VERTICAL/VERT and HORIZONTAL/HOR are answered from the
 * parent matrix item context. They are recorded once on the current line as referenced defines
 * under the long name. Every other name falls through to the base Resolve. Both name sets are also
 * appended to the reserved variable lists, at line scope and for matrix defines.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public class MatrixItemCostEstimateLineCalculationContext : CostEstimateLineCalculationContext
    {
        /// <summary>
        /// Keep the long name first: Resolve records references under First(), so reordering would
        /// change the recorded define name.
        /// </summary>
        public static readonly IEnumerable<string> VerticalVariables = new[] { "VERTICAL", "VERT" };

        // Horizontal refers to the column number, Vertical refers to the row number (VERTICAL is needed because v is already in use)
        public static readonly IEnumerable<string> HorizontalVariables = new[] { "HORIZONTAL", "HOR" };

        public MatrixItemCostEstimateLineCalculationContext(
               MatrixItemCostEstimateCalculationContext parentContext,
               ICostEstimateLineCalculationResult line)
            : base(parentContext, line)
        {
            // Kept with its concrete type because Resolve needs ParentVertical and
            // ParentHorizontal, which the base parent reference does not offer here.
            this.ParentMatrixItemContext = parentContext;
        }

        public MatrixItemCostEstimateCalculationContext ParentMatrixItemContext { get; private set; }

        public override IEnumerable<string> ReservedVariables
        {
            get
            {
                // The base reserved names come first, then the row aliases, then the column
                // aliases.
                return base.ReservedVariables.Concat(VerticalVariables).Concat(HorizontalVariables);
            }
        }

        public static IEnumerable<string> MatrixItemReservedVariablesForMatrixDefines
        {
            get
            {
                // This is the static counterpart for matrix defines. It starts from the
                // global-defines reserved list rather than from an instance's list.
                return ReservedVariablesForGlobalDefines.Concat(VerticalVariables).Concat(HorizontalVariables);
            }
        }

        public override decimal? Resolve(string variableName)
        {
            // Upper-casing makes the match case-insensitive, so 'vert' becomes 'VERT' and resolves
            // to the row. The upper-cased name is also what reaches base.Resolve.
            variableName = variableName.ToUpper();
            if (VerticalVariables.Contains(variableName))
            {
                var vertical = this.ParentMatrixItemContext.ParentVertical;
                var usedVariableName = VerticalVariables.First();

                // Both aliases map to one key, so a line using VERT and VERTICAL records a single
                // VERTICAL entry holding the row value.
                if (!CurrentLine.ReferencedDefines.ContainsKey(usedVariableName))
                {
                    // Add a reference to VERTICAL if it does not already exist
                    CurrentLine.ReferencedDefines.Add(usedVariableName, new ReferencedDefine { Name = usedVariableName, Value = vertical, Scope = DefinedValueType.VerticalReference });
                }

                return vertical;
            }
            else if (HorizontalVariables.Contains(variableName))
            {
                var horizontal = this.ParentMatrixItemContext.ParentHorizontal;
                var usedVariableName = HorizontalVariables.First();

                // Same single-entry rule as for the row: HOR and HORIZONTAL both record under
                // HORIZONTAL.
                if (!CurrentLine.ReferencedDefines.ContainsKey(usedVariableName))
                {
                    // Add a reference to HORIZONTAL if it does not already exist
                    CurrentLine.ReferencedDefines.Add(usedVariableName, new ReferencedDefine { Name = usedVariableName, Value = horizontal, Scope = DefinedValueType.HorizontalReference });
                }

                return horizontal;
            }
            // Any name that is not a row or column alias goes to the base context, which handles
            // all other variables.
            return base.Resolve(variableName);
        }
    }
}
