/*
 * Drives the static Parser through SetInput followed by GetExpressionTree, comparing the resulting
 * trees, their values and the messages thrown for bad input or a missing setup.
 */
namespace MathLib.Expressions.Tests;

/// <summary>
/// The parser keeps static state, so every test that touches it stays in this one class.
/// </summary>
public class ParserTests
{
    private static IExpression Parse(string input)
    {
        // SetInput comes first; GetExpressionTree reads the input it stored.
        Parser.Parser.SetInput(input);
        return Parser.Parser.GetExpressionTree();
    }

    [Fact]
    public void TextBecomesTheTreeAndItsValue()
    {
        IExpression tree = Parse("(1+2)*3");
        // Equality holds whichever operand the parser puts first, since Multiplication ignores
        // operand order.
        Assert.Equal(new Multiplication(new Literal(3), new Addition(new Literal(1), new Literal(2))), tree);
        Assert.Equal(9, tree.GetValue());
    }

    [Theory]
    [InlineData("1+2", 3)]
    [InlineData("7%3", 1)]
    [InlineData("3√8", 2)]
    [InlineData("(5!)+1", 121)]
    [InlineData("5!", 120)]
    [InlineData("-12+5", -7)]
    [InlineData(" 12 * (3+4) ", 84)]
    [InlineData("((1+2)*(3-1))^2", 36)]
    [InlineData("1.25*4", 5)]
    public void ParsedExpressionsEvaluate(string input, double expected)
    {
        // The last argument compares to ten decimal places, which absorbs rounding in results such
        // as the cube root.
        Assert.Equal(expected, Parse(input).GetValue(), 10);
    }

    [Fact]
    public void ZeroDivisorParsesAndThrowsOnEvaluation()
    {
        // Parsing accepts a zero divisor; the error appears only on evaluation.
        IExpression tree = Parse("10/0");
        Assert.Equal("Divisor can not be zero.", Assert.Throws<DivideByZeroException>(() => tree.GetValue()).Message);
    }

    /// <summary>
    /// An unbracketed chain like 1+2+3 is rejected, so a second operator needs brackets around the
    /// first pair.
    /// </summary>
    [Theory]
    [InlineData("", "String index argument out of bounds.")]
    [InlineData("x+1", "Expression has to start with '(' or a digit.")]
    [InlineData("1a2", "Unknown operator: a")]
    [InlineData("1+2+3", "Missing closing bracket.")]
    [InlineData("(1+2", "Missing closing bracket.")]
    [InlineData("1+2)*3", "Missing opening bracket.")]
    public void MalformedInputThrows(string input, string message)
    {
        Assert.Equal(message, Assert.ThrowsAny<Exception>(() => Parse(input)).Message);
    }

    [Fact]
    public void TreeBeforeInputOrAfterResetThrows()
    {
        Parser.Parser.SetInput("1");
        Parser.Parser.ResetInput();
        Assert.Equal("Parser has not been initialized.", Assert.Throws<Exception>(Parser.Parser.GetExpressionTree).Message);
    }
}
