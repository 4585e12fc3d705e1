/*
 * Constant expression wrapping a fixed double, with arithmetic operators and value-based equality.
 */
namespace MathLib.Expressions;

public class Literal : IExpression
{
    private readonly double _value;
        
    public Literal(double value)
    {
        _value = value;
    }
        
    public double GetValue()
    {
        return _value;
    }

    /// <summary>
    /// Operators build a new Literal instead of changing this one, since the stored value is
    /// readonly.
    /// </summary>
    public static Literal operator +(Literal a, double b)
    {
        return new Literal(a._value + b);
    }

    public static Literal operator *(Literal a, double b)
    {
        return new Literal(a._value * b);
    }
		
    /// <summary>
    /// Uses double.Equals, which unlike == treats two NaN values as equal.
    /// </summary>
    public override bool Equals(object? obj) => obj is Literal other && _value.Equals(other._value);

    public override int GetHashCode() => _value.GetHashCode();
}
