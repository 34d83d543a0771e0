namespace CommonToolsLibrary.ObjectSettings
{
    /// <summary>
    /// A control whose tagged state ObjectSettings2 and clsObjectSettings read and write as Checked.
    /// </summary>
    public interface IF_ObjectSettingsChecked
    {
        bool Checked { get; set; }
    }

    /// <summary>
    /// A control whose tagged state ObjectSettings2 and clsObjectSettings read and write as Selected.
    /// </summary>
    public interface IF_ObjectSettingsSelected
    {
        bool Selected { get; set; }
    }

    /// <summary>
    /// A control whose tagged state ObjectSettings2 and clsObjectSettings read and write as Text.
    /// </summary>
    public interface IF_ObjectSettingsText
    {
        string Text { get; set; }
    }
}
