using MathLib.Expressions;
using System;

namespace Parser {
    /// <summary>
    /// Provides methods for parsing mathematical expressions into an expression tree structure.
    /// </summary>
    /// <remarks>The Parser class constructs an abstract syntax tree that represents the expression.
    /// Use this class to analyze or evaluate mathematical formulas represented as strings.
    /// All methods are static.</remarks>
    public static class Parser
    {
        /// <summary>
        /// Specifies the possible states for command parsing.
        /// </summary>
        private enum State
        {
            Operand,
            Operator,
            Number,
            ClosingBracket
        }

        /// <summary>
        /// The current input string to be parsed.
        /// </summary>
        private static string? Input;

        /// <summary>
        /// Sets the input string by trimming leading and trailing whitespace and 
        /// removing all space characters.
        /// </summary>
        /// <param name="input">The expression to parse.</param>
        public static void SetInput(string input)
        {
            // Only space characters are removed, so tokens must be contiguous. Other whitespace
            // inside the expression stays and is rejected by the parser.
            Input = input.Trim().Replace(" ", "");
        }

        public static void ResetInput()
        {
            // After this call, GetExpressionTree throws until SetInput is called again.
            Input = null;
        }

        /// <summary>
        /// Reads and parses an expression from the specified string starting at the given index.
        /// </summary>
        /// <remarks>Supported tokens include numbers, arithmetic operators (+, -, *, /, %, ^, !, √), and
        /// parentheses. The method assumes the expression is syntactically valid and is not robust to malformed input.
        /// The returned expression tree can be evaluated or further analyzed as needed.</remarks>
        /// <param name="input">The string containing the expression to parse. Cannot be null or empty.</param>
        /// <param name="stringIndex">When this method returns, contains the index of the character immediately following the parsed part of the expression. On input, specifies the position in the string at which to begin reading.</param>
        /// <returns>An IExpression object representing the parsed expression tree. The returned object may represent a single operand or a compound expression.</returns>
        /// <exception cref="System.Exception">Thrown if the specified index is outside the bounds of the input string, or if the expression is malformed (such as missing closing brackets or invalid syntax).</exception>
        /// <exception cref="System.InvalidOperationException">Thrown if an unknown operator is encountered or if an unexpected object type is created during parsing.</exception>
        private static IExpression ReadExpression(ref int stringIndex, string input)
        {
            // Empty input, or a '(' as the last character, throws here.
            if (stringIndex >= input.Length)
            {
                throw new Exception("String index argument out of bounds.");
            }
            IExpression? expression = null;
            IExpression? operand = null;
            State state = State.Operand;
            // This stays true until a binary operator is read. A '-' is accepted as a sign only at
            // the start of an expression or group.
            bool preExpressionStart = true;
            bool negNumber = false;
            for (; stringIndex < input.Length; ++stringIndex)
            {
                char character = input[stringIndex];
                switch (state)
                {
                    case State.Operand:
                        if (character == '(')
                        {
                            // This skips the '('. The recursive call returns with stringIndex on
                            // the matching ')', and the loop increment then moves past it.
                            stringIndex += 1;
                            operand = ReadExpression(ref stringIndex, input);
                            // A group that ran to the end of input was never closed.
                            if (stringIndex >= input.Length)
                            {
                                throw new Exception("Missing closing bracket.");
                            }
                            // This uses the same rule as after a number. A bracketed group before
                            // any operator becomes the first operand; after an operator it must
                            // close the enclosing level.
                            state = preExpressionStart ? State.Operator : State.ClosingBracket;
                        }
                        else if (char.IsDigit(character))
                        {
                            operand = new Literal(character - '0');
                            state = State.Number;
                        }
                        else if (character == '-' && preExpressionStart)
                        {
                            // A leading '-' starts the literal at 0. Digits are then built up as a
                            // positive value and negated afterwards, so "-12" becomes -12.
                            negNumber = true;
                            operand = new Literal(0);
                            state = State.Number;
                        }
                        else
                        {
                            throw new Exception("Expression has to start with '(' or a digit.");
                        }
                        break;
                    case State.Number:
                        Literal? literal = operand as Literal;
                        if (literal == null)
                        {
                            throw new InvalidOperationException("Expected a Literal object for conversion, but found null.");
                        }
                        double additionalDigits = 0;
                        bool decimalReached = false;
                        int decimalPos = 0;
                        while (stringIndex < input.Length && (char.IsDigit(input[stringIndex]) || input[stringIndex] =='.'))
                        {
                            if (input[stringIndex] == '.')
                            {
                                decimalReached = true;
                                // Each later '.' sets the same flag again, so digits after it keep
                                // adding to the fraction.
                                ++stringIndex;
                            }
                            else
                            {
                                if (decimalReached)
                                {
                                    ++decimalPos;
                                    additionalDigits *= 10;
                                    additionalDigits += input[stringIndex] - '0';
                                }
                                else
                                {
                                    // This relies on Literal arithmetic operators to build the
                                    // integer part digit by digit, after the first digit taken in
                                    // the Operand state.
                                    literal *= 10;
                                    literal += input[stringIndex] - '0';
                                }
                                ++stringIndex;
                            }
                        }
                        if (decimalReached)
                        {
                            // The fractional digits are added as one scaled value. For "3.25",
                            // literal is 3, additionalDigits is 25 and decimalPos is 2, giving 3 +
                            // 25/100 = 3.25.
                            literal += (additionalDigits / Math.Pow(10, decimalPos));
                        }
                        if (negNumber)
                        {
                            literal *= -1;
                        }
                        // Once a binary operator has been read (preExpressionStart is false), the
                        // number is its second operand, so the next character must be ')' or the
                        // end of input. Each bracket level therefore holds at most one operator,
                        // as in "(1+2)*3".
                        state = (stringIndex < input.Length && input[stringIndex] == ')') || !preExpressionStart ? State.ClosingBracket : State.Operator;
                        // The scan loop stops on the first character that is not part of the
                        // number. Stepping back one keeps the for loop's increment from skipping
                        // that character, so the operator or ')' is read on the next pass.
                        --stringIndex;
                        operand = literal;
                        negNumber = false;
                        break;
                    case State.Operator:
                        expression = character switch
                        {
                            '+' => new Addition(),
                            '*' => new Multiplication(),
                            '-' => new Subtraction(),
                            '/' => new Division(),
                            '%' => new Modulo(),
                            '^' => new Exponent(),
                            '!' => new Factorial(),
                            '√' => new Root(),
                            _ => throw new InvalidOperationException($"Unknown operator: {character}"),
                        };
                        if (expression is BinaryOperation binaryOperation)
                        {
                            ArgumentNullException.ThrowIfNull(operand, "exp");
                            binaryOperation.FirstOperand = operand;
                            state = State.Operand;
                            preExpressionStart = false;
                        }
                        else if (expression is UnaryOperation)
                        {
                            ArgumentNullException.ThrowIfNull(operand, "exp");
                            // Unary operators are postfix and apply to the operand already read,
                            // as in "5!". Only ')' or the end of input may follow.
                            state = State.ClosingBracket;
                        }
                        break;
                    case State.ClosingBracket:
                        if (character != ')')
                        {
                            throw new Exception("Missing closing bracket.");
                        }
                        if (expression is BinaryOperation binaryOp)
                        {
                            ArgumentNullException.ThrowIfNull(operand, "exp");
                            binaryOp.SecondOperand = operand;
                        }
                        else if (expression is UnaryOperation unaryOp)
                        {
                            ArgumentNullException.ThrowIfNull(operand, "exp");
                            unaryOp.Operand = operand;
                        }
                        else if (expression == null && operand != null)
                        {
                            return operand;
                        }
                        // stringIndex is left on the ')' so the caller's loop steps over it.
                        return expression;
                }
            }
            // This covers input that is a single number or bracketed group with no operator.
            if (expression == null && operand != null)
            {
                return operand;
            }
            // At top level, "1+2" ends without ')', so the pending second operand is attached
            // here. A single last digit leaves the state at Number, as the loop ends before it runs.
            if (expression is BinaryOperation binaryOpFin && operand != null && state is State.ClosingBracket or State.Number)
            {
                binaryOpFin.SecondOperand = operand;
                return expression;
            }
            // This attaches the operand at end of input for a top-level unary expression, as in
            // "5!".
            if (expression is UnaryOperation unaryOpFin && operand != null && state == State.ClosingBracket)
            {
                unaryOpFin.Operand = operand;
                return expression;
            }
            throw new Exception("Expression was not closed.");
        }

        /// <summary>
        /// SetInput must be called first. Parsing always starts from index 0 of the stored input.
        /// </summary>
        public static IExpression GetExpressionTree()
        {
            if (Input == null)
            {
                throw new Exception("Parser has not been initialized.");
            }
            int index = 0;
            IExpression expression = ReadExpression(ref index, Input);
            // A top-level return before the end of input stopped on a ')' with no matching '('.
            if (index < Input.Length)
            {
                throw new Exception("Missing opening bracket.");
            }
            return expression;
        }
    }
}
