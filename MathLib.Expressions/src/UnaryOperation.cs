/*
 * Shared base for single-operand expressions, holding the operand and comparing by exact type and
 * operand.
 */
namespace MathLib.Expressions;

public abstract class UnaryOperation : IExpression
{
    /// <summary>
    /// Leaves the operand null, so it must be set through the property before a subclass evaluates.
    /// </summary>
    protected UnaryOperation()
    {
        Operand = null;
    }

    protected UnaryOperation(IExpression operand)
    {
        Operand = operand;
    }
        
    public IExpression Operand { get; set; }
        
    public abstract double GetValue();

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type matching means two different unary subclasses with the same operand are never
        // equal.
        if (obj is null || obj.GetType() != GetType())
        {
            return false;
        }

        var other = (UnaryOperation)obj;

        return Equals(Operand, other.Operand);
    }

    public override int GetHashCode()
    {
        // Combines the type and the operand, so objects that are equal under Equals hash alike.
        return HashCode.Combine(GetType(), Operand);
    }
}
