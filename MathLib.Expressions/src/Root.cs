/*
 * Takes the index-th root of the radicand by raising it to 1 / index, so index 3 and radicand 8
 * give about 2.
 */
namespace MathLib.Expressions;

public class Root : BinaryOperation
{
    public Root()
    {
    }

    public Root(IExpression index, IExpression radicand) : base(index, radicand)
    {
    }

    public override double GetValue()
    {
        return Math.Pow(SecondOperand.GetValue(), 1/ FirstOperand.GetValue());
    }
}
