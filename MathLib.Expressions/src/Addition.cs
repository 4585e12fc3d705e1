/*
 * Sums the values of its two operand expressions, evaluating the first operand before the second.
 */
namespace MathLib.Expressions;

public class Addition : BinaryOperation
{
    public Addition()
    {
    }

    public Addition(IExpression summand1, IExpression summand2) : base(summand1, summand2)
    {
    }

    public override double GetValue()
    {
        return FirstOperand.GetValue() + SecondOperand.GetValue();
    }
}
