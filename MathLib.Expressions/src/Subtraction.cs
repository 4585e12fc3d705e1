/*
 * Subtracts the second operand's value from the first operand's value, evaluating the first
 * operand first.
 */
namespace MathLib.Expressions;

public class Subtraction : BinaryOperation
{
    public Subtraction()
    {
    }

    public Subtraction(IExpression minuend, IExpression subtrahend) : base(minuend,subtrahend)
    {
    }

    public override double GetValue()
    {
        return FirstOperand.GetValue() - SecondOperand.GetValue();
    }
}
