/*
 * Describes to clients the functions that each expression context of the calculation language
 * offers. Each Get method takes a function list from IFunctionProvider and maps every entry
 * through ToDto. ToDto builds a display signature and a parameter list for the function. Only cost
 * estimate functions are filtered, by the request's mode and by the kind of estimate. Parameters
 * flagged IsContext are left out of both the signature and the parameter list. Both number the
 * remaining parameters from zero in the same order, so a signature part's Index matches the
 * ParameterDto with the same number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class FunctionMetadataQueryService : IFunctionMetadataQueryService
    {
        private readonly IFunctionProvider _functionProvider;

        public FunctionMetadataQueryService(IFunctionProvider functionProvider)
        {
            _functionProvider = functionProvider;
        }

        public GetCostEstimateFunctionsResponse GetCostEstimateFunctions(GetCostEstimateFunctionsRequest request)
        {
            // Matrix item estimates accept every function except those only for overhead cost
            // schedule estimates.
            Predicate<FunctionMetadata> baseMatrixItemFunctionsFilter =
                f => !f.IsOverheadScheduleCostEstimateOnlyFunction();
            // Line item estimates, the default, exclude both matrix-item-only and overhead-only
            // functions.
            Predicate<FunctionMetadata> baseLineItemFunctionsFilter =
                f => (f.IsNotAMatrixItemOnlyFunction() && !f.IsOverheadScheduleCostEstimateOnlyFunction());
            // Overhead estimates exclude matrix-item-only functions but keep the overhead-only
            // ones.
            Predicate<FunctionMetadata> overheadFunctionsFilter =
                f => f.IsNotAMatrixItemOnlyFunction();

            var isFunctionAvailable = baseLineItemFunctionsFilter;

            if (request.IsMatrixItemCostEstimate)
                isFunctionAvailable = baseMatrixItemFunctionsFilter;

            // This check runs after the matrix check, so if both flags are set the overhead filter
            // wins.
            if (request.IsOverheadCostScheduleItemCostEstimate)
                isFunctionAvailable = overheadFunctionsFilter;

            return new GetCostEstimateFunctionsResponse
            {
                FunctionMetadata = _functionProvider.CostEstimateFunctions
                    .Where(f => f.IsModeAvailable(request.Mode) && isFunctionAvailable(f))
                    .Select(ToDto)
                    .ToList()
            };
        }

        public GetDirectCostScheduleFunctionsResponse GetDirectCostScheduleFunctions(
            GetDirectCostScheduleFunctionsRequest request)
        {
            return new GetDirectCostScheduleFunctionsResponse
            {
                FunctionMetadata = _functionProvider.DirectCostScheduleFunctions
                    .Select(ToDto)
                    .ToList()
            };
        }

        public GetOverheadCostScheduleFunctionsResponse GetOverheadCostScheduleFunctions(GetOverheadCostScheduleFunctionsRequest request)
        {
            return new GetOverheadCostScheduleFunctionsResponse
            {
                FunctionMetadata = _functionProvider.OverheadCostScheduleFunctions
                    .Select(ToDto)
                    .ToList()
            };
        }

        public GetTakeOffFunctionsResponse GetTakeOffFunctions(GetTakeOffFunctionsRequest request)
        {
            return new GetTakeOffFunctionsResponse
            {
                FunctionMetadata = _functionProvider.TakeOffFunctions
                    .Select(ToDto)
                    .ToList()
            };
        }

        public GetResourceCalculationSheetFunctionsResponse GetResourceCalculationSheetFunctions(GetResourceCalculationSheetFunctionsRequest request)
        {
            return new GetResourceCalculationSheetFunctionsResponse
            {
                FunctionMetadata = _functionProvider.ResourceCalculationSheetFunctions
                    .Select(ToDto)
                    .ToList()
            };
        }

        public GetMetricCalculationSheetFunctionsResponse GetMetricCalculationSheetFunctions(GetMetricCalculationSheetFunctionsRequest request)
        {
            return new GetMetricCalculationSheetFunctionsResponse
            {
                FunctionMetadata = _functionProvider.MetricCalculationSheetFunctions
                    .Select(ToDto)
                    .ToList()
            };
        }

        /// <summary>
        /// Maps one function to its client DTO: its name and description, the display signature,
        /// and the indexed parameter list.
        /// </summary>
        private FunctionTokenMetadataDto ToDto(FunctionMetadata f)
        {
            return new FunctionTokenMetadataDto
            {
                Name = f.Name,
                Description = f.Description,
                Signature = BuildSignature(f),
                Parameters = BuildParameters(f)
            };
        }

        private SignatureDto BuildSignature(FunctionMetadata functionMetadata)
        {
            return new SignatureDto
            {
                Parts = GetSignatureParts(functionMetadata).ToList()
            };
        }

        /// <summary>
        /// Yields the signature as display parts. For a function F with decimal? parameters a and
        /// b, the parts are "F", "(", "Number a" with Index 0, ", ", "Number b" with Index 1, and
        /// ")".
        /// </summary>
        private IEnumerable<SignaturePartDto> GetSignatureParts(FunctionMetadata metadata)
        {
            yield return new SignaturePartDto(metadata.Name);
            yield return new SignaturePartDto("(");

            var index = 0;
            // Context parameters are skipped here and in BuildParameters alike, which keeps the
            // two numberings in step.
            foreach (var param in metadata.Parameters.Where(p => !p.IsContext))
            {
                // A separator goes before every parameter except the first; separators carry no
                // Index.
                if (index > 0)
                {
                    yield return new SignaturePartDto(", ");
                }
                yield return new SignaturePartDto(GetParameterText(param.ParameterInfo.ParameterType, param.Name)) { Index = index };
                index++;
            }

            yield return new SignaturePartDto(")");
        }

        /// <summary>
        /// Turns a parameter's CLR type into the label shown in the signature. The checks run in
        /// order and match the exact type only. Any type not listed throws ArgumentException.
        /// </summary>
        private string GetParameterText(Type type, string paramName)
        {
            if (type == typeof(LineReference[]))
                return "LineReference start1:end1, ..., LineReference startN:endN";
            // The else binds to the inner if. A single LineReference named lineNumber, in any
            // letter case, reads "Line Number"; any other name gives the start:end form.
            if (type == typeof(LineReference))
                if (paramName.Equals("lineNumber", StringComparison.InvariantCultureIgnoreCase))
                    return "Line Number";
                else
                    return "LineReference start:end";

            if (type == typeof (ResourceTypeReference))
                return "Resource Types";

            if (type == typeof(StringConstantReference))
                return paramName;

            if (type == typeof (ResourceUsageReference))
                return "Resource Usage";

            // The parameter name fills the {0} placeholder; for values the label reads "Number
            // values1, ..., Number valuesN".
            if (type == typeof (decimal?[]))
                return "Number {0}1, ..., Number {0}N".FormatWith(paramName);

            if (type == typeof (decimal?))
                return "Number " + paramName;

            // String parameters always show as a define name placeholder, whatever their parameter
            // name.
            if (type == typeof (string))
                return "DefineName #n";

            if (type == typeof (bool))
                return "Logic " + paramName;

            // Int parameters share the "Line Number" label used for a LineReference named
            // lineNumber.
            if (type == typeof (int))
                return "Line Number";

            throw new ArgumentException("Unsupported type " + type.Name, "type");
        }

        private List<ParameterDto> BuildParameters(FunctionMetadata metadata)
        {
            return metadata.Parameters
                .Where(p => !p.IsContext)
                .Select((p, n) => new ParameterDto(p.Name, p.Description, n))
                .ToList();
        }
    }
}
