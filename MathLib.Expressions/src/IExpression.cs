/*
 * Common contract for every expression node: evaluating it to a double.
 */
namespace MathLib.Expressions;

public interface IExpression
{
    double GetValue();
}
