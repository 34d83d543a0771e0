namespace CommonToolsLibrary
{
    /// <summary>
    /// A list entry that makes its own copy; Tools.Clone calls it for each such entry.
    /// </summary>
    public interface IF_Cloneable<T>
    {
        T Clone();
    }
}
