/*
 * Computes the factorial of its operand's value, accepting only whole numbers of zero or more.
 */
namespace MathLib.Expressions;

public class Factorial : UnaryOperation
{
    public Factorial()
    {
    }

    public Factorial(IExpression factorial) : base(factorial)
    {
    }

    public override double GetValue()
    {
        double value = Operand.GetValue();

        switch (value)
        {
            case 0:
                return 1;
            case < 0:
                throw new Exception("Undefined.");
        }

        // Values like 2.5 are rejected here, since only whole numbers have a factorial in this
        // implementation.
        if (Math.Round(value) != value)
        {
            throw new Exception("Undefined.");
        }

        double result = 1;

        // Multiplies down to one, so an operand of 4 gives 4 * 3 * 2 * 1 = 24.
        while (value > 0)
        {
            result *= value--;
        }

        return result;
    }
}
