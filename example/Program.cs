// A caller's part: parse the expression given as the argument and print its value.
try
{
    Parser.Parser.SetInput(args.Length > 0 ? args[0] : "");
    Console.WriteLine(Parser.Parser.GetExpressionTree().GetValue());
}
catch (Exception exception)
{
    Console.WriteLine(exception.Message);
}
