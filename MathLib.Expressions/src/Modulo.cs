/*
 * Remainder of the first operand's value divided by the second, using C# %, where -7 % 3 gives -1.
 */
namespace MathLib.Expressions;

public class Modulo : BinaryOperation
{
    public Modulo()
    {
    }

    public Modulo(IExpression number, IExpression modulus) : base(number, modulus)
    {
    }

    public override double GetValue()
    {
        return FirstOperand.GetValue() % SecondOperand.GetValue();
    }
}
