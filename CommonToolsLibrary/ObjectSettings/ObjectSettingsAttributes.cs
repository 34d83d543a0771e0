using System;

namespace CommonToolsLibrary.ObjectSettings
{
    /// <summary>
    /// On a UserControl class: ObjectSettings2 also visits its child controls when
    /// AllowUserControls is off.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AlwaysIncludeInObjectSettings : Attribute
    {
    }

    /// <summary>
    /// On a property: ObjectSettings2.Compare_Objects matches list items on the properties marked
    /// with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ObjectComparisonPrimaryKeyAttribute : Attribute
    {
    }
}
