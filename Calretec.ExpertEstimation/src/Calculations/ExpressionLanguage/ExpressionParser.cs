/*
 * Turns expression text into an AstRoot<T> tree with Sprache parser combinators, and keeps parsed
 * trees in a per-instance cache keyed by the input text. The static parser fields build up from
 * literals, variables and quoted or unquoted words, through function calls and operator levels, to
 * RootNode, which ParseExpression uses as its single entry. Each cache hit or miss refreshes the
 * entry's expiry from the configured value, and PurgeExpiredCacheItems later removes entries whose
 * expiry ticks have passed. Sprache parse failures come out as ParserException.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Ast;

    using Calculations;
    using Calculations.Contexts;

    using Exceptions;

    using Functions;

    using Sprache;
    
    using ExpertEstimation.Extensions;

    /// <summary>
    /// A basic expression evaluator that supports the following: +-*/^ &gt;&lt;= ( ) Logical &amp;&amp; || built-in functions string concatenation
    /// </summary>
    public class ExpressionParser<T> : IExpressionParser<T>, IPurgeCacheItems where T : ICalculationContext
    {
        // The following is the spec, includes unary operators which are difficult to get right
        //
        // Expression = Sum
        // Sum = Product ((Add / Subtract) Product)*
        // Add = "+" Product
        // Subtract = "-" Product
        //
        // Product = Unary ((Multiply / Divide) Unary)*
        // Multiply = "*" Unary
        // Divide = "/" Unary
        //
        // Unary = Add / Subtract / Power
        // Power = Factor (Pow Factor)*
        // Pow = "^" Factor
        //
        // Factor = "(" Sum ")" / Number / FunctionCall
        // FunctionCall = Identifier "(" Arguments ")"
        // Arguments = Sum ("," Sum)*
        // Number = [0-9]+(.[0-9]+)?
        // Identifier = [a-zA-Z]+([a-zA-Z0-9_])*
        //
        // Based off http://www.codeproject.com/Articles/167213/Very-simplest-arithmetic-expression-evaluator-in-C
        // and the version at http://stackoverflow.com/questions/1956513/build-a-recursive-descent-calculator-from-relatively-raw-information

        private static readonly Parser<char> LParen = Parse.Token(Parse.Char('('));

        private static readonly Parser<char> RParen = Parse.Token(Parse.Char(')'));

        /// <summary>
        /// Separates function arguments in ArgList. Being in SpecialCharacters, it also ends an
        /// unquoted word.
        /// </summary>
        private static readonly Parser<char> Comma = Parse.Token(Parse.Char(','));

        /// <summary>
        /// The only use of this tokenized hash is in SpecialCharacters. The variable parsers use a
        /// bare Parse.Char('#'), so no whitespace may sit between '#' and the name.
        /// </summary>
        private static readonly Parser<char> Hash = Parse.Token(Parse.Char('#'));

        /// <summary>
        /// Matches one of four currency symbols, or succeeds with a space without consuming input.
        /// Every parser built on it therefore treats the symbol as optional and receives ' ' when
        /// none is written.
        /// </summary>
        private static readonly Parser<char> Currency =
            Parse.Char('$').Or(Parse.Char('€')).Or(Parse.Char('£')).Or(Parse.Char('¥')).Or(Parse.Return(' '))
                .Select(symbol => symbol);

        /// <summary>
        /// Parses amounts such as "-$.5": sign '-', symbol '$' and fraction "5" give
        /// decimal.Parse("-.5") = -0.5 in a ConstantWithCurrencyNode. Without a minus the text is "
        /// .5", which decimal.Parse accepts because its default number style allows leading white
        /// space.
        /// </summary>
        private static readonly Parser<Node> NoLeadingDigitsDecimalWithCurrency = from sign in Parse.Or(Parse.Char('-'), Parse.Return(' '))
                                                                                  from dollar in Parse.Token(Currency)
                                                                                  from dot in Parse.Char('.')
                                                                                  from fraction in Parse.Number
                                                                                  select new ConstantWithCurrencyNode<decimal>(decimal.Parse(string.Concat(sign, ".", fraction)), dollar);

        /// <summary>
        /// Same shape without a currency symbol. It returns text so that Number can parse it; ".25"
        /// yields " .25".
        /// </summary>
        private static readonly Parser<string> NoLeadingDigitsDecimal = from sign in Parse.Or(Parse.Char('-'), Parse.Return(' '))
                                                                        from dot in Parse.Char('.')
                                                                        from fraction in Parse.Number
                                                                        select string.Concat(sign, ".", fraction);

        /// <summary>
        /// Currency amount with leading digits: "-£12.50" joins '-' and "12.50" into -12.50 stored
        /// with '£'. Because Currency can match nothing, plain "-12.50" would also succeed here,
        /// but Constant tries Number first.
        /// </summary>
        private static readonly Parser<Node> DecimalWithCurrency = from sign in Parse.Or(Parse.Char('-'), Parse.Return(' '))
                                                                   from dollar in Parse.Token(Currency)
                                                                   from number in Parse.Token(Parse.Decimal)
                                                                   select new ConstantWithCurrencyNode<decimal>(decimal.Parse(sign + number), dollar);

        /// <summary>
        /// The sign is glued directly to the digits, so "-7" stays "-7" and "7" becomes " 7".
        /// </summary>
        private static readonly Parser<string> Decimal = from sign in Parse.Or(Parse.Char('-'), Parse.Return(' '))
                                                         from number in Parse.Token(Parse.Decimal)
                                                         select sign + number;

        /// <summary>
        /// Tries the leading-digit form first and falls back to the dot-first form, so "3.5" and
        /// ".5" both become ConstantNode&lt;decimal&gt;. Or backtracks, so a failed first attempt
        /// leaves no input consumed.
        /// </summary>
        private static readonly Parser<Node> Number = Parse.Token(Parse.Or(Decimal, NoLeadingDigitsDecimal))
                                                           .Select(d => new ConstantNode<decimal>(decimal.Parse(d)))
                                                           .Named("number");

        /// <summary>
        /// Function names for BuiltIn: one letter followed by letters or digits only, e.g. "Max2".
        /// </summary>
        private static readonly Parser<string> Identifier = Parse
            .Token(from first in Parse.Text(Parse.Once(Parse.Letter))
                   from rest in Parse.Text(Parse.Many(Parse.LetterOrDigit))
                   select first + rest)
            .Named("identifier");

        /// <summary>
        /// Like Identifier but with a required trailing '%', so "Rate%" yields the name "Rate%".
        /// BuiltIn tries it before Identifier, which would stop at "Rate" and leave the '%'
        /// unparsed.
        /// </summary>
        private static readonly Parser<string> PercentFunction = Parse
            .Token(from first in Parse.Text(Parse.Once(Parse.Letter))
                   from rest in Parse.Text(Parse.Many(Parse.LetterOrDigit))
                   from percent in Parse.Text(Parse.Once(Parse.Char('%')))
                   select first + rest + percent)
            .Named("Percent Function");

        /// <summary>
        /// Matches '#', the literal "LU" and one or more digits, so "#LU12" gives
        /// ResourceUsageVariableNode("LU", 12). A digit run beyond int range makes int.Parse throw
        /// OverflowException.
        /// </summary>
        private static readonly Parser<Node> ResourceUsageVariable = from hash in Parse.Char('#')
                                                                     from identifier in Parse.Text(Parse.String("LU"))
                                                                     from lineNumber in Parse.Text(Parse.AtLeastOnce(Parse.Digit))
                                                                     select new ResourceUsageVariableNode<T>(identifier, int.Parse(lineNumber));

        /// <summary>
        /// Plain "#Name" variable using the define-name characters. Because that set is matched
        /// with Many, a lone "#" produces a VariableNode with an empty name.
        /// </summary>
        private static readonly Parser<Node> Variable = from hash in Parse.Char('#')
                                                        from identifier in StandardDefineNameText()
                                                        select new VariableNode<T>(identifier);

        /// <summary>
        /// Two names, each after '#': "#Rate#Labour" gives InterpolatedVariableNode("Rate",
        /// "Labour"). Constant lists it before Variable, which would match only "#Rate" and leave
        /// "#Labour" behind.
        /// </summary>
        private static readonly Parser<Node> InterpolatedVariable = from hash in Parse.Char('#')
                                                                    from identifier1 in StandardDefineNameText()
                                                                    from hash2 in Parse.Char('#')
                                                                    from identifier2 in StandardDefineNameText()
                                                                    select new InterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// The second name sits in brackets, so it may contain spaces: "#Rate#[Site A]" gives
        /// ("Rate", "Site A").
        /// </summary>
        private static readonly Parser<Node> InterpolatedParenthesisedSuffixVariable = from hash in Parse.Char('#')
                                                                                       from identifier1 in StandardDefineNameText()
                                                                                       from hash2 in Parse.Char('#')
                                                                                       from open in Parse.Char('[')
                                                                                       from identifier2 in ParenthesisedVariableText()
                                                                                       from close in Parse.Char(']')
                                                                                       select new InterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// The minus form of the bracketed-suffix variable, giving NegatedInterpolatedVariableNode.
        /// The '-' must touch the '#', since no whitespace is skipped between them.
        /// </summary>
        private static readonly Parser<Node> NegatedInterpolatedParenthesisedSuffixVariable = from sign in Parse.Char('-')
                                                                                              from hash in Parse.Char('#')
                                                                                              from identifier1 in StandardDefineNameText()
                                                                                              from hash2 in Parse.Char('#')
                                                                                              from open in Parse.Char('[')
                                                                                              from identifier2 in ParenthesisedVariableText()
                                                                                              from close in Parse.Char(']')
                                                                                              select new NegatedInterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// "-#Rate#Labour" gives NegatedInterpolatedVariableNode("Rate", "Labour").
        /// </summary>
        private static readonly Parser<Node> NegatedInterpolatedVariable = from sign in Parse.Char('-')
                                                                           from hash in Parse.Char('#')
                                                                           from identifier1 in StandardDefineNameText()
                                                                           from hash2 in Parse.Char('#')
                                                                           from identifier2 in StandardDefineNameText()
                                                                           select new NegatedInterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// The bracket opens before the first name and closes after the second: "#[Site A#Rate]"
        /// gives ("Site A", "Rate"). The first name stops at '#' because bracketed text excludes
        /// '#', '[' and ']'.
        /// </summary>
        private static readonly Parser<Node> ParenthesisedInterpolatedVariable = from hash in Parse.Char('#')
                                                                                 from open in Parse.Char('[')
                                                                                 from identifier1 in ParenthesisedVariableText()
                                                                                 from hash2 in Parse.Char('#')
                                                                                 from identifier2 in StandardDefineNameText()
                                                                                 from close in Parse.Char(']')
                                                                                 select new InterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// Minus form of the previous parser, e.g. "-#[Site A#Rate]".
        /// </summary>
        private static readonly Parser<Node> NegatedParenthesisedInterpolatedVariable = from sign in Parse.Char('-')
                                                                                        from hash in Parse.Char('#')
                                                                                        from open in Parse.Char('[')
                                                                                        from identifier1 in ParenthesisedVariableText()
                                                                                        from hash2 in Parse.Char('#')
                                                                                        from identifier2 in StandardDefineNameText()
                                                                                        from close in Parse.Char(']')
                                                                                        select new NegatedInterpolatedVariableNode<T>(identifier1, identifier2);

        /// <summary>
        /// "-#Name" gives NegatedVariableNode. It sits after the negated interpolated forms in
        /// Constant, so "-#a#b" is not cut short at "-#a".
        /// </summary>
        private static readonly Parser<Node> NegatedVariable = from sign in Parse.Char('-')
                                                               from hash in Parse.Char('#')
                                                               from identifier in StandardDefineNameText()
                                                               select new NegatedVariableNode<T>(identifier);

        /// <summary>
        /// Bracketed name allowing spaces: "#[Labour Rate]" gives VariableNode("Labour Rate").
        /// </summary>
        private static readonly Parser<Node> ParenthesisedVariable = from hash in Parse.Char('#')
                                                                    from open in Parse.Char('[')
                                                                    from identifier in ParenthesisedVariableText()
                                                                    from close in Parse.Char(']')
                                                                    select new VariableNode<T>(identifier);

        /// <summary>
        /// "-#[Labour Rate]" gives NegatedVariableNode("Labour Rate").
        /// </summary>
        private static readonly Parser<Node> NegatedParenthesisedVariable = from sign in Parse.Char('-')
                                                                            from hash in Parse.Char('#')
                                                                            from open in Parse.Char('[')
                                                                            from identifier in ParenthesisedVariableText()
                                                                            from close in Parse.Char(']')
                                                                            select new NegatedVariableNode<T>(identifier);

        /// <summary>
        /// Two unsigned digit runs around a colon, with no whitespace allowed: "3:7" gives
        /// LineReferenceNode(3, 7). Constant tries it before Number, which would take "3" and leave
        /// ":7" unparsed.
        /// </summary>
        private static readonly Parser<Node> Range = (from start in Parse.Number
                                                      from seperator in Parse.Char(':')
                                                      from end in Parse.Number
                                                      select new LineReferenceNode(int.Parse(start), int.Parse(end)))
                                                     .Named("range");
        // Quoted strings are more complex than they should be since we allow # format characters in them for string interpolation

        private static readonly Parser<char> StringQuote = Parse.Char('"');

        /// <summary>
        /// Inside quotes a backslash escapes only a quote or another backslash; see Escaped.
        /// </summary>
        private static readonly Parser<char> StringEscape = Parse.Char('\\');

        private static readonly Parser<char> SpecialStringChar = Parse.Or(StringQuote, StringEscape);

        /// <summary>
        /// Any of these characters ends an unquoted word in StringLiteral: operators, parentheses,
        /// comma, hash, quote, backslash and whitespace.
        /// </summary>
        private static readonly Parser<char> SpecialCharacters = Hash
            .Or(LParen)
            .Or(RParen)
            .Or(Comma)
            .Or(StringQuote)
            .Or(StringEscape)
            .Or(Parse.Char('*'))
            .Or(Parse.Char('/'))
            .Or(Parse.Char('^'))
            .Or(Parse.Char('-'))
            .Or(Parse.Char('+'))
            .Or(Parse.Char('<'))
            .Or(Parse.Char('>'))
            .Or(Parse.Char('='))
            .Or(Parse.WhiteSpace);

        /// <summary>
        /// One character of quoted content: anything except a quote or backslash, or an escaped
        /// quote or backslash. In the escaped case the backslash is dropped and only the escaped
        /// character is kept.
        /// </summary>
        private static readonly Parser<char> StringContent = Parse.Or(
            Parse.Except(Parse.AnyChar, SpecialStringChar),
            Escaped(SpecialStringChar));

        /// <summary>
        /// Unquoted word: the first character must be neither special nor a digit, and later
        /// characters only non-special. "Hours2" is therefore a word, while "2Hours" is not, so a
        /// leading digit always starts a number rather than text.
        /// </summary>
        private static readonly Parser<string> StringLiteral = Parse.SelectMany(
                Parse.Except(Parse.Except(Parse.AnyChar, SpecialCharacters), Parse.Digit),
                first => Parse.Text(Parse.Many(Parse.Except(Parse.AnyChar, SpecialCharacters))),
                (first, rest) => first + rest)
                                                                    .Named("String Literal");

        /// <summary>
        /// The surrounding quote characters are kept in the result while escape backslashes inside
        /// are removed. Nodes built from it therefore receive the quotes as part of their text.
        /// </summary>
        private static readonly Parser<string> QuotedString = (from open in StringQuote
                                                               from content in Parse.Text(Parse.Many(StringContent))
                                                               from close in StringQuote
                                                               select open + content + close)
                                                              .Named("Quoted String");
        

        /// <summary>
        /// XOr is enough here because StringLiteral fails on a leading quote without consuming it,
        /// which hands the input to QuotedString.
        /// </summary>
        private static readonly Parser<string> String = Parse.XOr(StringLiteral, QuotedString);

        public ExpressionParser(IFunctionProvider functionProvider)
        {
            // The field is static, so every ExpressionParser of the same T shares it. BuiltIn
            // reads it each time a function call is parsed, so the provider from the latest
            // constructor call is the one used.
            _functionProvider = functionProvider;
            // Falls back to DefaultExpiryTime when configuration has no value; the result is later
            // handed to each cache entry's UpdateExpiry.
            _cacheExpiry = ApplicationConfigurationHelper.GetValueOrDefault("ExpressionParserExpiryTime", DefaultExpiryTime);
        }

        /// <summary>
        /// One or more words or quoted strings, each token-trimmed and joined with single spaces:
        /// "Total   labour cost" becomes "Total labour cost". Used for descriptive text around
        /// values and operators.
        /// </summary>
        private static readonly Parser<string> Strings =
            Parse.Select(Parse.AtLeastOnce(
                             Parse.Token(String)),
                         s => string.Join(" ", s));

        /// <summary>
        /// One or more letters from the fixed set, compared after char.ToUpper so "lm" matches too;
        /// the matched characters go to ResourceTypeReferenceNode. Expr reaches this only after
        /// Logical fails.
        /// </summary>
        private static readonly Parser<Node> ResourceType = Parse.Token(Parse.AtLeastOnce(Parse.Char(c => "LMPSOG".Contains(char.ToUpper(c)), "Resource Type")))
            .Select(types => new ResourceTypeReferenceNode(types) as Node);

        // example: "{888bccdd-a517-4a26-8038-6e5eefe9c042}"
        private static readonly Parser<Node> ResourceUsageGuid = from openBrace in Parse.Char('{')
                                                                 from id in Parse.Text(Parse.Repeat(Parse.Or(Parse.LetterOrDigit, Parse.Char('-')), 36))
                                                                 from closeBrace in Parse.Char('}')
                                                                 select new ResourceUsageReferenceNode(string.Format("{0}{1}{2}", openBrace, id, closeBrace)) as Node;

        /// <summary>
        /// A quoted string as a whole expression value; the text keeps its quotes.
        /// </summary>
        private static readonly Parser<Node> QuotedStringNode = QuotedString.Select(quotedString => new StringConstantNode(quotedString) as Node);
        
        /// <summary>
        /// Description words followed by a full expression: "Labour cost 5*3" gives StringNode(tree
        /// of 5*3, "Labour cost", false). Parse.Ref defers reading Expr, which is declared later
        /// and is still null while this field is initialized.
        /// </summary>
        private static readonly Parser<Node> StringsThenExpr = from strings in Strings
                                                               from expr in Parse.Ref(() => Expr)
                                                               select new StringNode(expr, strings, false) as Node;

        /// <summary>
        /// Alternatives are tried in order with backtracking Or, and the first success wins rather
        /// than the longest. Longer forms are therefore listed before forms matching a prefix of
        /// them, e.g. ResourceUsageVariable before Variable, which would otherwise read "#LU12" as
        /// a plain name.
        /// </summary>
        private static readonly Parser<Node> Constant = Range
            .Or(Parse.Token(Number))
            .Or(Parse.Token(DecimalWithCurrency))
            .Or(Parse.Token(NoLeadingDigitsDecimalWithCurrency))
            .Or(NegatedInterpolatedParenthesisedSuffixVariable)
            .Or(InterpolatedParenthesisedSuffixVariable)
            .Or(NegatedParenthesisedInterpolatedVariable)
            .Or(NegatedParenthesisedVariable)
            .Or(ParenthesisedInterpolatedVariable)
            .Or(ParenthesisedVariable)
            .Or(NegatedInterpolatedVariable)
            .Or(InterpolatedVariable)
            .Or(NegatedVariable)
            .Or(ResourceUsageVariable)
            .Or(Variable);

        /// <summary>
        /// Description words directly before a constant: "Rate #Labour" gives
        /// StringNode(VariableNode("Labour"), "Rate", false).
        /// </summary>
        private static readonly Parser<Node> StringsThenConstant = from strings in Strings
                                                                   from n in Constant
                                                                   select new StringNode(n, strings, false) as Node;

        /// <summary>
        /// Each operator parser accepts the bare symbol or description words before it; see
        /// Operator.
        /// </summary>
        private static readonly Parser<OperatorNode> Add = Operator("+", ExpressionType.AddChecked);

        private static readonly Parser<OperatorNode> Subtract = Operator("-", ExpressionType.SubtractChecked);

        private static readonly Parser<OperatorNode> Multiply = Operator("*", ExpressionType.MultiplyChecked);

        private static readonly Parser<OperatorNode> Divide = Operator("/", ExpressionType.Divide);

        private static readonly Parser<OperatorNode> Power = Operator("^", ExpressionType.Power);

        private static readonly Parser<OperatorNode> GreaterThan = Operator(">", ExpressionType.GreaterThan);

        private static readonly Parser<OperatorNode> GreaterThanOrEqual = Operator(">=", ExpressionType.GreaterThanOrEqual);

        private static readonly Parser<OperatorNode> LessThan = Operator("<", ExpressionType.LessThan);

        private static readonly Parser<OperatorNode> LessThanOrEqual = Operator("<=", ExpressionType.LessThanOrEqual);

        private static readonly Parser<OperatorNode> Equal = Operator("==", ExpressionType.Equal);

        private static readonly Parser<OperatorNode> NotEqual = Operator("!=", ExpressionType.NotEqual);

        /// <summary>
        /// &amp;&amp; and || share a single precedence level in Logical.
        /// </summary>
        private static readonly Parser<OperatorNode> AndAlso = Operator("&&", ExpressionType.AndAlso);

        private static readonly Parser<OperatorNode> OrElse = Operator("||", ExpressionType.OrElse);

        /// <summary>
        /// Function arguments: "()" gives an empty sequence; otherwise one or more full expressions
        /// separated by commas, so arguments may contain comparisons or descriptions. The first
        /// branch consumes "(" before failing on a non-empty list, and Or backtracks so the second
        /// branch restarts at "(".
        /// </summary>
        private static readonly Parser<IEnumerable<Node>> ArgList = Parse.Or<IEnumerable<Node>>(
            (from lparen in LParen
             from rparen in RParen
             select Enumerable.Empty<Node>()),
            (from lparen in LParen
             from first in Parse.Once(Parse.Ref(() => Expr))
             from rest in Parse.Many(Parse.Then(Comma, _ => Parse.Ref(() => Expr)))
             from rparen in RParen
             select first.Concat(rest).ToArray()));

        /// <summary>
        /// A parenthesised full expression wrapped in ParenthesesNode. Expr is read through
        /// Parse.Ref because it is initialized later.
        /// </summary>
        private static readonly Parser<Node> Parentheses = (from lparen in LParen
                                                            from expr in Parse.Ref(() => Expr)
                                                            from rparen in RParen
                                                            select new ParenthesesNode(expr))
                                                           .Named("Parentheses");

        /// <summary>
        /// XOr moves on only when the previous alternative failed without consuming input. Once
        /// Parentheses has read "(", an error inside is reported from there and no other form is
        /// tried.
        /// </summary>
        private static readonly Parser<Node> Atom = Parse.Token(
            Parentheses
                .XOr(Constant)
                .XOr(StringsThenConstant)
                .XOr(StringsThenExpr));

        /// <summary>
        /// Tries a function call first: a percent-suffixed name, a plain identifier or a bare "%",
        /// followed by an argument list. "Max(1, 2)" and "%(10, 200)" both become FunctionNode.
        /// Without an argument list, Or backtracks to Atom, so a bare word such as "Hours" can
        /// still act as description.
        /// </summary>
        private static readonly Parser<Node> BuiltIn = Parse.Or(Parse.SelectMany(
                                                                    Parse.Or(PercentFunction,
                                                                             Identifier)
                                                                         .Or(Parse.Text(Parse.Once(Parse.Char('%')))),
                                                                    functionName => ArgList,
                                                                    (functionName, args) => new FunctionNode<T>(functionName, args, _functionProvider)),
                                                                Atom);

        /// <summary>
        /// Highest binary level. ChainOperator combines left to right, so "2^3^2" is (2^3)^2 = 64,
        /// and both operands are wrapped in ConvertToDoubleNode.
        /// </summary>
        private static readonly Parser<Node> PowerFactor = Parse.ChainOperator(Power, BuiltIn,
                                                                               (binaryType, lhs, rhs) => new ArithmeticNode(
                                                                                   binaryType,
                                                                                   new ConvertToDoubleNode(lhs),
                                                                                   new ConvertToDoubleNode(rhs)));

        /// <summary>
        /// * and / bind tighter than + and -, so "1 + 2 * 3" groups as 1 + (2 * 3). Operands become
        /// nullable decimal, so in "2^3*4" the double 8 is converted and multiplied by 4, giving
        /// 32.
        /// </summary>
        private static readonly Parser<Node> Factor = Parse.ChainOperator(Multiply.Or(Divide),
                                                                          PowerFactor,
                                                                          (binaryType, lhs, rhs) => new ArithmeticNode(
                                                                              binaryType,
                                                                              new ConvertToNullableDecimalNode(lhs),
                                                                              new ConvertToNullableDecimalNode(rhs)));

        /// <summary>
        /// Left to right as well: "10 - 4 - 3" is (10 - 4) - 3 = 3.
        /// </summary>
        private static readonly Parser<Node> Term = Parse.ChainOperator(Add.Or(Subtract),
                                                                         Factor,
                                                                         (binaryType, lhs, rhs) => new ArithmeticNode(
                                                                             binaryType,
                                                                             new ConvertToNullableDecimalNode(lhs),
                                                                             new ConvertToNullableDecimalNode(rhs)));

        /// <summary>
        /// At most one comparison between two Terms. "&gt;=" and "&lt;=" are tried before "&gt;"
        /// and "&lt;"; otherwise "&gt;" would match first and leave "=" for the right-hand Term,
        /// failing the branch. With no operator, Or falls back to a plain Term. In "a &lt; b &lt;
        /// c" the second comparison is left unconsumed, and RootNode's End fails.
        /// </summary>
        private static readonly Parser<Node> Comparison =
            Parse.Or(
                (from lhs in Term
                 from op in GreaterThanOrEqual
                     .Or(GreaterThan)
                     .Or(LessThanOrEqual)
                     .Or(LessThan)
                     .Or(Equal)
                     .Or(NotEqual)
                 from rhs in Term
                 select new ComparisonNode(op, lhs, rhs) as Node),
                Term);

        /// <summary>
        /// Combined left to right into DispatchBinaryNode, so "a || b &amp;&amp; c" is (a || b)
        /// &amp;&amp; c.
        /// </summary>
        private static readonly Parser<Node> Logical = Parse.ChainOperator(AndAlso.Or(OrElse),
                                                                           Comparison,
                                                                           (binaryType, lhs, rhs) => new DispatchBinaryNode(
                                                                               binaryType,
                                                                               lhs,
                                                                               rhs));

        /// <summary>
        /// A leading "=" is skipped, so "=1+2" parses like "1+2". StringsThenExpr is tried only if
        /// the first group failed without consuming input. Trailing words wrap the result: "5
        /// hours" gives StringNode(5, "hours", true); with none, Return("") yields an empty string
        /// and exp is returned unwrapped.
        /// </summary>
        private static readonly Parser<Node> Expr = from assignment in Parse.Char('=').Or(Parse.Return(' '))
                                                    from exp in Parse.XOr(Logical.Or(ResourceType).Or(QuotedStringNode).Or(ResourceUsageGuid), StringsThenExpr)
                                                    from strings in Parse.XOr(Strings, Parse.Return(""))
                                                    select string.IsNullOrEmpty(strings) ? exp : new StringNode(exp, strings, true);

        /// <summary>
        /// Parse.End fails unless Expr consumed the whole input, so trailing text leads to a
        /// ParseException.
        /// </summary>
        private static readonly Parser<AstRoot<T>> RootNode = Parse.Select(Parse.End(Expr), body => new AstRoot<T>(body));

        /// <summary>
        /// Keyed by the caller's text before trimming, so "1+2" and " 1+2" are separate entries.
        /// Every caller asking for the same text gets the same cached AstRoot instance.
        /// </summary>
        private readonly ConcurrentDictionary<string, CachedItem<AstRoot<T>>> _cache = 
            new ConcurrentDictionary<string, CachedItem<AstRoot<T>>>();

        private readonly int _cacheExpiry;

        /// <summary>
        /// Shared by all instances of the closed type; see the constructor.
        /// </summary>
        private static IFunctionProvider _functionProvider;

        private const int DefaultExpiryTime = 15;

        public AstRoot<T> ParseExpression(string text, bool skipCache = false)
        {
            try
            {
                // skipCache bypasses the cache completely: nothing is read or stored and no expiry
                // is touched.
                if (skipCache)
                {
                    return RootNode.Parse(text.Trim());
                }

                CachedItem<AstRoot<T>> obj;
                
                // Null text makes TryGetValue throw ArgumentNullException, because
                // ConcurrentDictionary rejects null keys. With skipCache, text.Trim() throws
                // NullReferenceException instead. Neither is wrapped below.
                if (!_cache.TryGetValue(text, out obj))
                {
                    obj = new CachedItem<AstRoot<T>>(RootNode.Parse(text.Trim()));
                    // Two threads missing the same key can both parse. The later assignment
                    // replaces the earlier entry, and each thread returns the tree it built.
                    _cache[text] = obj;
                }
                // Runs on hits as well as misses, so expiry is refreshed from _cacheExpiry on
                // every access, not only at creation.
                obj.UpdateExpiry(_cacheExpiry);
                return obj.ParsedItem;
            }
            catch (ParseException e)
            {
                // Only ParseException is converted; exceptions thrown while building nodes, such
                // as from int.Parse, pass through unchanged.
                throw new ParserException("Invalid expression: {0}".FormatWith(e.Message), e);
            }
        }

        private static Parser<string> ParenthesisedVariableText()
        {
            // Any run of characters other than '[', ']' and '#', possibly empty. Spaces and
            // operator symbols are therefore allowed inside brackets.
            return Parse.Text(Parse.Many(Parse.Except(Parse.AnyChar, Parse.Or(Parse.Or(Parse.Char('['), Parse.Char(']')), Parse.Char('#')))));
        }

        private static Parser<string> StandardDefineNameText()
        {
            // Zero or more letters, digits, '_', '.' or '&', e.g. "Site.Rate_2". Because '&' is a
            // name character, "&&" written directly after a name is read into the name; a space
            // before it keeps it an operator.
            return Parse.Text(Parse.Many(Parse.Or(Parse.LetterOrDigit, Parse.Or(Parse.Or(Parse.Char('_'), Parse.Char('.')), Parse.Char('&')))));
        }

        private static Parser<char> Escaped(Parser<char> c)
        {
            // Consumes the backslash and returns only the result of c, so the escape character
            // never reaches the content.
            return StringEscape.Then(_ => c);
        }

        private static Parser<OperatorNode> Operator(string op, ExpressionType opType)
        {
            // The bare symbol gives an OperatorNode with a null description; description words
            // before it become the description. In "5 tax + 3", the bare "+" fails at "tax", and
            // Strings then reads "tax" before "+". The first alternative's OperatorNode is created
            // once per field and shared by all parses.
            return Parse.Return(Parse.Token(Parse.String(op)), new OperatorNode(opType, null))
                        .Or(from description in Strings
                            from o in Parse.Token(Parse.String(op))
                            select new OperatorNode(opType, description));
        }

        public int GetCurrentCacheCount()
        {
            // Includes expired entries that have not yet been purged.
            return _cache.Count;
        }
        
        public int PurgeExpiredCacheItems()
        {
            // Read once, so every entry is compared against the same local-time instant.
            var currentDateTimeTicks = DateTime.Now.Ticks;
            // ConcurrentDictionary allows removal while it is being enumerated, so removing inside
            // Aggregate does not throw.
            return _cache.Aggregate(0, (count, kvp) =>
            {
                CachedItem<AstRoot<T>> val;
                if (kvp.Value.ExpiryTicks <= currentDateTimeTicks)
                {
                    // If another thread removed the key first, TryRemove returns false and this
                    // call does not count it, so the result is only this call's removals.
                    if (_cache.TryRemove(kvp.Key, out val))
                    {
                        count++;
                    }
                }
                return count;
            });
        }
    }
}
