/*
 * Parses a compact text encoding of nested values into object arrays. Each value starts with a
 * type letter: A is an array with a five-character count, N is a number with a two-character
 * width, C is a string with a five-character length, L is a logical and D is an eight-character
 * yyyyMMdd date. ParseNext and ParseArray recurse through the input while the Next helpers advance
 * the shared _pointer over _input. For example, "A    2N 33.5LT" yields [3.5m, true].
 */
using System;
using System.Globalization;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ArrayParser : IArrayParser
    {
        private char[] _input;

        public const string EmptyArrayRepresentation = "A    0";
        /// <summary>
        /// Index of the next unread character in _input, shared and advanced by all the Next
        /// helpers.
        /// </summary>
        private int _pointer;
        private readonly string _originalInput;

        public ArrayParser(string input)
        {
            _originalInput = input;
        }

        public object[] Parse()
        {
            if (string.IsNullOrWhiteSpace(_originalInput) || _originalInput == EmptyArrayRepresentation)
            {
                return new object[0];
            }

            // Resetting the cursor and buffer here lets the same instance parse again; '\x8D'
            // characters become carriage returns before parsing starts.
            _pointer = 0;
            _input = _originalInput.Replace('\x8D', '\r').ToCharArray();

            var result = GetResult();

            if (result.GetType() != typeof (object[]))
            {
                throw new ArrayParserException("Expected first element to be an array");
            }

            // The whole input must be consumed, and any leftover text is quoted in the error.
            if (_pointer != _input.Length)
            {
                throw new ArrayParserException("Extra characters at end: '{0}'".FormatWith(new string(_input, _pointer, _input.Length - _pointer)));
            }
            
            return (object[]) result;
        }

        private object GetResult()
        {
            try
            {
                return ParseNext();
            }
            catch (IndexOutOfRangeException ex)
            {
                // This handler only sees a shortfall at the top level, because ParseArray wraps
                // element failures in ArrayParserException, and those go to the general handler
                // below.
                throw new ArrayParserException("Ran out of characters");
            }
            catch (Exception ex)
            {
                // Up to 20 characters of context are taken on each side of the cursor, and the
                // reported position is the character just consumed.
                var index = _pointer <= _input.Length ? _pointer : _input.Length;
                var startOffset = Math.Max(0, index - 20);
                var before = new string(_input, startOffset, index - startOffset);

                var endOffset = Math.Min(_input.Length, index + 20);
                var after = new string(_input, index, endOffset - index);
                throw new ArrayParserException("Error at character {0} ('{1}'), between '{2}' and '{3}'".FormatWith(index - 1, _input[index - 1], before, after), ex);
                
            }
        }

        private char Next()
        {
            return _input[_pointer++];
        }

        private string Next(int numChars)
        {
            var result = new string(_input, _pointer, numChars);
            _pointer += numChars;
            // Trimming lets fixed-width fields be space-padded, so "    5" reads as "5".
            return result.Trim();
        }

        private string NextString(int numChars)
        {
            var result = Next(numChars);
            // Line breaks after the string are skipped, and inside it \n, \r and \r\n all become
            // \r\n, so "a\nb" becomes "a\r\nb".
            while (_pointer < _input.Length && _input[_pointer].IsNewLineChar())
            {
                _pointer++;
            }
            return result.Replace("\r\n", "\r").Replace("\n", "\r").Replace("\r", "\r\n");
        }

        private int NextInt(int numChars)
        {
            return int.Parse(Next(numChars));
        }

        private object NextNumber(int numChars)
        {
            var numericString = Next(numChars);
            // A decimal point selects decimal and anything else int, so "3.5" boxes a decimal and
            // "3" boxes an int.
            return numericString.Contains(".") ? decimal.Parse(numericString, CultureInfo.InvariantCulture) : int.Parse(numericString);
        }

        private DateTime? NextDate()
        {
            DateTime result;
            // An unparseable date yields null rather than an error, but the eight characters and
            // any trailing line breaks are still consumed.
            if (!DateTime.TryParseCalvetro(NextString(8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return null;
            }

            return result;
        }

        private object ParseNext()
        {
            var nextTypeChar = Next();
            switch (nextTypeChar)
            {
                case 'A':
                    return ParseArray();
                case 'N':
                    return NextNumber(NextInt(2));
                case 'C':
                    return NextString(NextInt(5));
                case 'L':
                    return Next() == 'T';
                case 'D':
                    return NextDate();
                default:
                    throw new ArrayParserException("Unexpected character '{0}'".FormatWith(nextTypeChar));
            }
        }

        private object[] ParseArray()
        {
            var array = new object[NextInt(5)];

            for (var i = 0; i < array.Length; i++)
            {
                try
                {
                    // If the input ends before the declared count is reached, the remaining
                    // elements stay null instead of failing.
                    if (_input.Length == _pointer)
                    {
                        array[i] = null;
                    }
                    else
                    {
                        array[i] = ParseNext();
                    }
                }
                catch (Exception ex)
                {
                    // Each failure is wrapped with its element index, so a failure inside nested
                    // arrays produces a chain of indexes.
                    throw new ArrayParserException("Error occurred parsing element '{0}'".FormatWith(i), ex);
                }
            }

            return array;
        }
    }
}
