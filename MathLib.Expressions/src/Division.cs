/*
 * Divides the first operand's value by the second's, throwing DivideByZeroException when the
 * divisor evaluates to zero.
 */
namespace MathLib.Expressions;

public class Division : BinaryOperation
{
    public Division()
    {
    }

    public Division(IExpression divident, IExpression divisor) : base(divident, divisor)
    {
    }

    public override double GetValue()
    {
        // The divisor is evaluated first, so the dividend is never evaluated when the divisor is
        // zero.
        double divisorValue = SecondOperand.GetValue();

        return divisorValue == 0
            ? throw new DivideByZeroException("Divisor can not be zero.")
            : FirstOperand.GetValue() / divisorValue;
    }
}
