// Stands in for the outside library TLC: the project only imports its namespace
// (FigureExtensions.cs) and uses none of its members.
namespace TLC
{
    internal static class Namespace
    {
    }
}
