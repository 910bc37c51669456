/*
 * Represents a call to a library function in the expression language, bound to the calculation
 * context type T. The constructor picks the function's metadata from the provider according to
 * which context interface T implements, then maps the parsed argument nodes onto the method's
 * parameters. Context parameters receive the context node, omitted optional parameters receive
 * defaults, scalar arguments are wrapped in conversion nodes, and the run of arguments belonging
 * to an array parameter is gathered into one array node. GetExpression emits a static call of the
 * resolved method with those nodes' expressions, and ToText writes back only the arguments the
 * user supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class FunctionNode<T> : Node
    where T : ICalculationContext
    {
        /// <summary>
        /// Kept so that Clone can build a copy without resolving the function again.
        /// </summary>
        private readonly IFunctionProvider _functionProvider;

        /// <summary>
        /// Leaves the metadata, name and arguments unset, for derived types to fill in.
        /// </summary>
        protected FunctionNode()
        {
        }

        public FunctionNode(string functionName, IEnumerable<Node> args, IFunctionProvider functionProvider)
        {
            _functionProvider = functionProvider;
            FunctionName = functionName;

            // The checks run in this order, and the first interface T implements decides the
            // resolver, so a context type implementing several of them gets the earliest one
            // listed.
            if (typeof(IProvideContextForCostEstimateFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveCostEstimateFunction(functionName);
            }
            else if (typeof(IProvideContextForDirectCostScheduleFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveDirectCostScheduleFunction(functionName);
            }
            else if (typeof(IProvideContextForDirectCostScheduleSpreadFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveDirectCostScheduleSpreadFunction(functionName);
            }
            else if (typeof(IProvideContextForOverheadCostScheduleFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveOverheadCostScheduleFunction(functionName);
            }
            else if (typeof(IProvideContextForTakeOffFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveTakeOffFunction(functionName);
            }
            else if (typeof(IProvideContextForResourceCalculationSheetFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveResourceCalculationSheetFunction(functionName);
            }
            else if (typeof(IProvideContextForMetricCalculationSheetFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveMetricCalculationSheetFunction(functionName);
            }
            else if (typeof(IProvideContextForDirectCostScheduleEscalationFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveDirectCostScheduleEscalationFunction(functionName);
            }
            else if (typeof(IProvideContextForOverheadCostScheduleEscalationFunctions).IsAssignableFrom(typeof(T)))
            {
                FunctionMetadata = _functionProvider.ResolveOverheadCostScheduleEscalationFunction(functionName);
            }

            // Matching reads FunctionMetadata, so it must run after resolution.
            Args = MatchParameters(args.ToArray());
        }

        /// <summary>
        /// Used by Clone: the arguments are already matched, so the metadata is reused and no
        /// matching runs.
        /// </summary>
        private FunctionNode(string functionName, List<Node> args, FunctionMetadata functionMetadata, IFunctionProvider functionProvider)
        {
            if (functionProvider == null)
            {
                throw new ArgumentNullException("functionProvider");
            }

            _functionProvider = functionProvider;
            FunctionName = functionName;
            FunctionMetadata = functionMetadata;
            Args = args;
        }

        public virtual FunctionMetadata FunctionMetadata
        {
            get;
            protected set;
        }

        public string FunctionName
        {
            get;
            protected set;
        }

        public virtual List<Node> Args
        {
            get;
            set;
        }

        private List<Node> MatchParameters(Node[] args)
        {
            // Both lists are new copies, so reversing and trimming them below leaves the metadata
            // and the caller's array unchanged.
            var parameterMetadatas = FunctionMetadata.Parameters.ToList();

            var argsLeft = args.ToList();

            // An early count check before matching; for example, a function with three non-context
            // parameter type names called with two arguments fails here.
            if (FunctionMetadata.NonContextParameterTypeNames.Count > argsLeft.Count)
            {
                throw new ParserException(string.Format("Not enough arguments to function {4}, expected {0} ({1}), but got {2} ({3})",
                                                        FunctionMetadata.NonContextParameterTypeNames.Count,
                                                        string.Join(", ", FunctionMetadata.NonContextParameterTypeNames),
                                                        argsLeft.Count,
                                                        string.Join(", ", argsLeft.Select(p => p.ReturnType)),
                                                        FunctionName));
            }

            // ToList forces the iterator to run to its end, which is what trims the consumed
            // arguments from argsLeft; this forward pass stops at the first array parameter.
            var matchParametersTillLineRefArray = MatchParametersTillLineRefArray(parameterMetadatas, argsLeft).ToList();

            List<Node> nodesToReturn;

            // This is a nasty hack - if the function contains an array at the end, then it will match everything up to where it thinks the array begins
            // Luckily, all these functions are declared from the end, so we can take them off the list of args and see if it gets more sensible
            if (matchParametersTillLineRefArray.Count != parameterMetadatas.Count())
            {
                // Example, assuming no optional parameters: parameters (context, decimal? a,
                // LineReference[] refs, int n) and arguments [x, r1, r2, 5]. The forward pass
                // yields the context node and x as decimal?, then stops at refs and leaves [r1,
                // r2, 5]. After reversing, the pass matches n to 5 and stops at refs again,
                // leaving [r2, r1], which the second reverse restores to [r1, r2].
                argsLeft.Reverse();
                parameterMetadatas.Reverse();

                var reversedMatchedParameters = MatchParametersTillLineRefArray(parameterMetadatas, argsLeft).Reverse().ToList();
                argsLeft.Reverse();
                parameterMetadatas.Reverse();

                // The forward match count equals the array parameter's index, because each
                // parameter before it, context ones included, contributed exactly one node.
                var arrayParameter = parameterMetadatas[matchParametersTillLineRefArray.Count];

                var node = GetArrayNodeForArrayParameter(arrayParameter, argsLeft);

                matchParametersTillLineRefArray.Add(node);

                // The final order is the forward nodes, then the array node, then the trailing
                // nodes in declaration order.
                matchParametersTillLineRefArray.AddRange(reversedMatchedParameters);
            }
            else if (argsLeft.Count > 0)
            {
                // Reached when every parameter was matched without meeting an array yet arguments
                // remain; the message compares the non-context parameter count with the count of
                // all supplied arguments.
                throw new ParserException(string.Format("Too many arguments to function {0}, expected {1}, got {2}", FunctionName, parameterMetadatas.Count(p => !p.IsContext), args.Count()));
            }

            nodesToReturn = matchParametersTillLineRefArray;
            return nodesToReturn;
        }

        private Node GetArrayNodeForArrayParameter(FunctionParameterMetadata arrayParameter, List<Node> argsLeft)
        {
            // For a decimal? array, each remaining argument is wrapped for decimal?; any other
            // array type is treated as LineReference[]. An empty remainder yields an empty array
            // node.
            if (arrayParameter.ParameterInfo.ParameterType == typeof(decimal?[]))
            {
                var nullableDecimalNodes = argsLeft.Select(a => new ConvertToNullableDecimalNode(a)).ToArray();

                return new ArrayNode<decimal?>(nullableDecimalNodes);
            }

            return new ArrayNode<LineReference>(argsLeft.Select(ConvertToLineReference).ToArray());
        }

        private IEnumerable<Node> MatchParametersTillLineRefArray(List<FunctionParameterMetadata> parameterMetadatas, List<Node> argsLeft)
        {
            // Index of the next unconsumed argument; context and default parameters do not advance
            // it.
            int currentIndex = 0;
            // Both counts drive the optional-parameter rule below, which compares non-context,
            // non-array parameters against arguments that are not LineReferenceNode.
            var validParameterCount = ValidParameterCount(parameterMetadatas);
            var nonArrayArgumentCount = NonArrayArguments(argsLeft);

            foreach (var parameterMetadata in parameterMetadatas)
            {
                if (currentIndex < argsLeft.Count)
                {
                    var parameterType = parameterMetadata.ParameterInfo.ParameterType;

                    var arg = argsLeft[currentIndex];

                    var variableArg = arg as VariableNode<T>;

                    // A context parameter is filled with the context node and never consumes an
                    // argument.
                    if (parameterMetadata.IsContext)
                    {
                        yield return new ContextParameterNode<T>();
                    }

                    // If the number of parameters and the number of arguments are different
                    // See if this parameter is optional                    
                    // This only supports taking optional parameters from the end
                    else if (parameterMetadata.ParameterInfo.IsOptional && validParameterCount > nonArrayArgumentCount)
                    {
                        // A default is substituted while there are more such parameters than
                        // arguments, checked in declaration order. For example, parameters
                        // (decimal? a, decimal? b = 1, decimal? c = 2) with arguments [x, y] start
                        // at 3 against 2: a takes x, b gets its default and the count drops to 2,
                        // and c then takes y.
                        validParameterCount--;
                        yield return new DefaultParameterNode(parameterMetadata.ParameterInfo.DefaultValue,
                                                              parameterMetadata.ParameterInfo.ParameterType);
                    }
                    else if (parameterType == typeof(StringConstantReference) && arg is StringConstantNode)
                    {
                        // A string constant is passed through only for a StringConstantReference
                        // parameter; any other argument given for that parameter falls to the
                        // final branch.
                        yield return arg;
                        currentIndex++;
                    }
                    else if (parameterType == typeof(string) && variableArg != null)
                    {
                        // A string parameter given a variable receives the variable's name as a
                        // token, not its value.
                        yield return new TokenNode(variableArg.N);
                        currentIndex++;
                    }
                    else if (parameterType == typeof(ResourceTypeReference) && arg is ResourceTypeReferenceNode) // This will play badly if we need to further define resource types                    
                    {
                        yield return arg;
                        currentIndex++;
                    }
                    else if (parameterType == typeof(ResourceUsageReference))
                    {
                        // Passed through without checking the argument's node type.
                        yield return arg;
                        currentIndex++;
                    }
                    else if (parameterType == typeof(decimal?))
                    {
                        yield return new ConvertToNullableDecimalNode(arg);
                        currentIndex++;
                    }
                    else if (parameterType == typeof(int))
                    {
                        yield return new ConvertToIntNode(arg);
                        currentIndex++;
                    }
                    else if (parameterType == typeof(LineReference))
                    {
                        yield return ConvertToLineReference(arg);
                        currentIndex++;
                    }
                    else if (parameterType == typeof(LineReference[]) || parameterType == typeof(decimal?[]))
                    {
                        // Stops matching and leaves the loop, so the remaining parameters are left
                        // for the reverse pass in MatchParameters.
                        break; // It is assumed that arrays will come last
                    }
                    else if (parameterType == typeof(bool)) // support for booleans
                    {
                        yield return arg;
                        currentIndex++;
                    }
                    else
                    {
                        // An unsupported parameter type is accepted only when the parameter is
                        // optional, in which case it takes its default and does not consume the
                        // argument.
                        if (parameterMetadata.ParameterInfo.IsOptional)
                        {
                            yield return new DefaultParameterNode(
                                parameterMetadata.ParameterInfo.DefaultValue,
                                parameterMetadata.ParameterInfo.ParameterType);
                        }
                        else
                        {
                            throw new ParserException("Parameter type '{0}' in function '{1}' is not supported".FormatWith(parameterType.Name, FunctionName));
                        }
                    }
                }
                else if (parameterMetadata.IsContext)
                {
                    // Once the arguments run out, a context parameter still gets the context node
                    // and an optional one its default; any other parameter fails.
                    yield return new ContextParameterNode<T>();
                }
                else if (parameterMetadata.ParameterInfo.IsOptional)
                {
                    yield return new DefaultParameterNode(
                        parameterMetadata.ParameterInfo.DefaultValue,
                        parameterMetadata.ParameterInfo.ParameterType);
                }
                else
                {
                    throw new ParserException("There are not enough parameters for the {0} function".FormatWith(FunctionName));
                }
            }

            // Runs only when the loop ends or breaks, so a thrown ParserException leaves argsLeft
            // unchanged.
            argsLeft.RemoveRange(0, currentIndex);
        }

        private static int NonArrayArguments(List<Node> arguments)
        {
            // LineReferenceNode arguments are left out of this count.
            return arguments.Count(argument => !(argument is LineReferenceNode));
        }

        private static int ValidParameterCount(List<FunctionParameterMetadata> parameterMetadatas)
        {
            // Counts only parameters that take a single ordinary argument, leaving out context and
            // array parameters.
            return parameterMetadatas.Count(parameterMetadata => !parameterMetadata.IsContext && !parameterMetadata.ParameterInfo.ParameterType.IsArray);
        }

        private Node ConvertToLineReference(Node node)
        {
            // String nodes are unwrapped through their AssociatedNode, repeatedly, until a
            // non-string node is reached.
            while (node is StringNode stringNode)
            {
                node = stringNode.AssociatedNode;
            }

            if (node is LineReferenceNode)
            {
                return node;
            }

            var constantNode = node as ConstantNode<decimal>;

            if (constantNode == null)
            {
                throw new ParserException("Could not convert argument to a line reference in function '{0}'".FormatWith(FunctionName));
            }

            // A decimal constant such as 12 is wrapped into a LineReferenceNode; any other node
            // type was rejected above.
            return new LineReferenceNode(constantNode);
        }

        public override void ToText(StringBuilder sb)
        {
            sb.Append(FunctionName).Append("(");

            // Context and default nodes were inserted during matching, not typed by the user, so
            // leaving them out reproduces the call as written, for example NAME(a, b).
            var functionArgs = Args.Where(a => !(a is ContextParameterNode<T>) && !(a is DefaultParameterNode)).ToArray();

            if (functionArgs.Length > 0)
            {
                functionArgs[0].ToText(sb);

                for (int i = 1; i < functionArgs.Length; i++)
                {
                    sb.Append(", ");
                    functionArgs[i].ToText(sb);
                }
            }

            sb.Append(")");
        }

        public override Node Clone()
        {
            return new FunctionNode<T>(FunctionName, Args.Select(a => a.Clone()).ToList(), FunctionMetadata, _functionProvider);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            // The debug tree lists every argument node, including the inserted context and default
            // nodes.
            sb.AppendLine((FunctionName + "(").Indent(indent));

            foreach (var arg in Args)
            {
                arg.ToString(sb, indent + 1);
            }

            sb.AppendLine(")".Indent(indent));
        }

        public override Expression GetExpression()
        {
            // Expression.Call with a MethodInfo and no instance needs the resolved method to be
            // static, and the argument expression types must fit its parameters.
            return Expression.Call(FunctionMetadata.Method, Args.Select(a => a.GetExpression()));
        }

        public override Type ReturnType
        {
            get
            {
                // Taken from the resolved method, so the node's type is known only after
                // resolution.
                return FunctionMetadata.Method.ReturnType;
            }
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                // Returns the Args list itself, not a copy.
                return Args;
            }
        }
    }
}
