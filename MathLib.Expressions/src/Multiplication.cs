/*
 * Multiplies the values of its two operand expressions, evaluating the first operand before the
 * second.
 */
namespace MathLib.Expressions;

public class Multiplication : BinaryOperation
{
    public Multiplication()
    {
    }

    public Multiplication(IExpression factor1, IExpression factor2) : base(factor1, factor2)
    {
    }

    public override double GetValue()
    {
        return FirstOperand.GetValue() * SecondOperand.GetValue();
    }
}
