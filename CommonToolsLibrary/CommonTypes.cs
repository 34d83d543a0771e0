namespace CommonToolsLibrary.CommonTypes
{
    // Only imported (003 ToolBoxEntities.cs); none of the callers uses a type from it. An empty
    // namespace declared in the same assembly is enough for the using directive.
}
