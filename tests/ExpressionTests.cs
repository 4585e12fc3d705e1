/*
 * Builds expression trees by hand and checks how they behave. Each operation node evaluates its
 * operands through GetValue, and bad operands throw only when the tree is evaluated. Literal
 * arithmetic yields new values. Equality and hashing compare structure, and they ignore operand
 * order only for Addition and Multiplication.
 */
namespace MathLib.Expressions.Tests;

public class ExpressionTests
{
    [Fact]
    public void HandBuiltTreesEvaluateThroughEachOperation()
    {
        Assert.Equal(0.75, new Division(new Addition(new Literal(1), new Literal(2)), new Literal(4)).GetValue());
        Assert.Equal(-6, new Multiplication(new Subtraction(new Literal(1), new Literal(3)), new Literal(3)).GetValue());
        // The modulo node feeds the exponent: 7 % 4 is 3, so the result is 2 cubed, 8.
        Assert.Equal(8, new Exponent(new Literal(2), new Modulo(new Literal(7), new Literal(4))).GetValue());
        Assert.Equal(24, new Factorial(new Literal(4)).GetValue());
        Assert.Equal(1, new Factorial(new Literal(0)).GetValue());
        // The index comes first: the cube root of 8, not the 8th root of 3.
        Assert.Equal(2, new Root(new Literal(3), new Literal(8)).GetValue(), 10);
        // The sign follows the first operand.
        Assert.Equal(-1, new Modulo(new Literal(-7), new Literal(3)).GetValue());
    }

    [Fact]
    public void ZeroDivisorAndNegativeOrFractionalFactorialThrow()
    {
        // The zero divisor comes from a subtraction, so construction succeeds and the check runs
        // on the computed value during GetValue.
        var divide = new Division(new Literal(1), new Subtraction(new Literal(2), new Literal(2)));
        Assert.Equal("Divisor can not be zero.", Assert.Throws<DivideByZeroException>(() => divide.GetValue()).Message);
        // Assert.Throws demands the exact type, so these factorial errors are a plain Exception,
        // not a subclass.
        Assert.Equal("Undefined.", Assert.Throws<Exception>(() => new Factorial(new Literal(-1)).GetValue()).Message);
        Assert.Equal("Undefined.", Assert.Throws<Exception>(() => new Factorial(new Literal(2.5)).GetValue()).Message);
    }

    [Fact]
    public void LiteralOperatorsReturnNewLiterals()
    {
        var literal = new Literal(3);
        Assert.Equal(new Literal(4), literal + 1);
        Assert.Equal(new Literal(6), literal * 2);
        // The literal still reads 3 after both operators, so they return new objects instead of
        // changing this one.
        Assert.Equal(3, literal.GetValue());
    }

    [Fact]
    public void OnlyCommutativeOperationsEqualWithSwappedOperands()
    {
        Assert.Equal(new Addition(new Literal(1), new Literal(2)), new Addition(new Literal(2), new Literal(1)));
        Assert.Equal(new Multiplication(new Literal(1), new Literal(2)), new Multiplication(new Literal(2), new Literal(1)));
        Assert.NotEqual<IExpression>(new Subtraction(new Literal(1), new Literal(2)), new Subtraction(new Literal(2), new Literal(1)));
        Assert.NotEqual<IExpression>(new Subtraction(new Literal(1), new Literal(2)), new Division(new Literal(1), new Literal(2)));
        Assert.NotEqual<IExpression>(new Addition(new Literal(1), new Literal(2)), new Multiplication(new Literal(1), new Literal(2)));
        Assert.Equal(new Factorial(new Literal(3)), new Factorial(new Literal(3)));
        Assert.NotEqual(new Factorial(new Literal(3)), new Factorial(new Literal(4)));
    }

    [Fact]
    public void EqualTreesHashAsOneKey()
    {
        // Five trees go in but three remain: the two additions match after swapping operands at
        // both levels, the identical subtractions merge, and the swapped subtraction stays apart,
        // so equal trees must share a hash code.
        var keys = new HashSet<IExpression>
        {
            new Addition(new Factorial(new Literal(3)), new Multiplication(new Literal(1), new Literal(2))),
            new Addition(new Multiplication(new Literal(2), new Literal(1)), new Factorial(new Literal(3))),
            new Subtraction(new Literal(1), new Literal(2)),
            new Subtraction(new Literal(1), new Literal(2)),
            new Subtraction(new Literal(2), new Literal(1)),
        };
        Assert.Equal(3, keys.Count);
        // A separately built Root finds the stored entry, so lookup rests on structure rather than
        // reference.
        var values = new Dictionary<IExpression, int> { [new Root(new Literal(2), new Literal(9))] = 3 };
        Assert.Equal(3, values[new Root(new Literal(2), new Literal(9))]);
    }
}
