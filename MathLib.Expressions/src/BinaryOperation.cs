/*
 * Shared base for the two-operand expressions, holding the operands and deciding equality
 * structurally by concrete type and operands. Addition and Multiplication are treated as
 * commutative, so operand order is ignored for them in both Equals and GetHashCode.
 */
namespace MathLib.Expressions;

public abstract class BinaryOperation : IExpression
{
    /// <summary>
    /// Leaves both operands null, so they must be set through the properties before GetValue is
    /// called on a subclass.
    /// </summary>
    protected BinaryOperation()
    {
        FirstOperand = null;
        SecondOperand = null;
    }

    protected BinaryOperation(IExpression firstOperand, IExpression secondOperand)
    {
        FirstOperand = firstOperand;
        SecondOperand = secondOperand;
    }

    public IExpression FirstOperand { get; set; }
    public IExpression SecondOperand { get; set; }

    public abstract double GetValue();

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not BinaryOperation other)
        {
            return false;
        }

        // Exact runtime type must match, so an Addition never equals a Multiplication or a
        // Subtraction with the same operands.
        if (GetType() != other.GetType())
        {
            return false;
        }

        // For commutative types a swapped pair also matches, so 2 + 3 equals 3 + 2, while 2 - 3
        // and 3 - 2 stay unequal.
        if (IsCommutative())
        {
            return (Equals(FirstOperand, other.FirstOperand) && Equals(SecondOperand, other.SecondOperand)) ||
                   (Equals(FirstOperand, other.SecondOperand) && Equals(SecondOperand, other.FirstOperand));
        }
            
        return Equals(FirstOperand, other.FirstOperand) && Equals(SecondOperand, other.SecondOperand);
    }

    public override int GetHashCode()
    {
        int firstHash = FirstOperand?.GetHashCode() ?? 0;
        int secondHash = SecondOperand?.GetHashCode() ?? 0;

        if (IsCommutative())
        {
            // XOR does not depend on order, which keeps swapped commutative operands, already
            // equal under Equals, on the same hash.
            return HashCode.Combine(GetType(), firstHash ^ secondHash);
        }

        return HashCode.Combine(GetType(), firstHash, secondHash);
    }

    private bool IsCommutative()
    {
        return this is Addition || this is Multiplication;
    }
}
