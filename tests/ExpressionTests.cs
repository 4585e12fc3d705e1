namespace MathLib.Expressions.Tests;

public class ExpressionTests
{
    private static Literal L(double value) => new(value);

    [Fact]
    public void HandBuiltTreesEvaluateThroughEachOperation()
    {
        Assert.Equal(0.75, new Division(new Addition(L(1), L(2)), L(4)).GetValue());
        Assert.Equal(-6, new Multiplication(new Subtraction(L(1), L(3)), L(3)).GetValue());
        Assert.Equal(8, new Exponent(L(2), new Modulo(L(7), L(4))).GetValue());
        Assert.Equal(24, new Factorial(L(4)).GetValue());
        Assert.Equal(1, new Factorial(L(0)).GetValue());
        // The index comes first: the cube root of 8, not the 8th root of 3.
        Assert.Equal(2, new Root(L(3), L(8)).GetValue(), 10);
        // The sign follows the first operand.
        Assert.Equal(-1, new Modulo(L(-7), L(3)).GetValue());
    }

    [Fact]
    public void ZeroDivisorAndNegativeOrFractionalFactorialThrow()
    {
        var divide = new Division(L(1), new Subtraction(L(2), L(2)));
        Assert.Equal("Divisor can not be zero.", Assert.Throws<DivideByZeroException>(() => divide.GetValue()).Message);
        Assert.Equal("Undefined.", Assert.Throws<Exception>(() => new Factorial(L(-1)).GetValue()).Message);
        Assert.Equal("Undefined.", Assert.Throws<Exception>(() => new Factorial(L(2.5)).GetValue()).Message);
    }

    [Fact]
    public void LiteralOperatorsReturnNewLiterals()
    {
        var literal = L(3);
        Assert.Equal(L(4), literal + 1);
        Assert.Equal(L(6), literal * 2);
        Assert.Equal(3, literal.GetValue());
    }

    [Fact]
    public void OnlyCommutativeOperationsEqualWithSwappedOperands()
    {
        Assert.Equal(new Addition(L(1), L(2)), new Addition(L(2), L(1)));
        Assert.Equal(new Multiplication(L(1), L(2)), new Multiplication(L(2), L(1)));
        Assert.NotEqual<IExpression>(new Subtraction(L(1), L(2)), new Subtraction(L(2), L(1)));
        Assert.NotEqual<IExpression>(new Subtraction(L(1), L(2)), new Division(L(1), L(2)));
        Assert.NotEqual<IExpression>(new Addition(L(1), L(2)), new Multiplication(L(1), L(2)));
        Assert.Equal(new Factorial(L(3)), new Factorial(L(3)));
        Assert.NotEqual(new Factorial(L(3)), new Factorial(L(4)));
    }

    [Fact]
    public void EqualTreesHashAsOneKey()
    {
        var keys = new HashSet<IExpression>
        {
            new Addition(new Factorial(L(3)), new Multiplication(L(1), L(2))),
            new Addition(new Multiplication(L(2), L(1)), new Factorial(L(3))),
            new Subtraction(L(1), L(2)),
            new Subtraction(L(1), L(2)),
            new Subtraction(L(2), L(1)),
        };
        Assert.Equal(3, keys.Count);
        var values = new Dictionary<IExpression, int> { [new Root(L(2), L(9))] = 3 };
        Assert.Equal(3, values[new Root(L(2), L(9))]);
    }
}
