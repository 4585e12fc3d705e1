/*
 * Raises the first operand's value to the power of the second using Math.Pow.
 */
namespace MathLib.Expressions;

public class Exponent : BinaryOperation
{
    public Exponent()
    {
    }

    public Exponent(IExpression numBase, IExpression exponent) : base(numBase, exponent)
    {
    }

    public override double GetValue()
    {
        return Math.Pow(FirstOperand.GetValue(), SecondOperand.GetValue());
    }
}
