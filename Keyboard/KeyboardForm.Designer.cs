using System.Windows.Forms;

namespace Keyboard
{
    public enum enumKeyboardType
    {
        Numeric,
        AlphaNumeric,
        Path,
        Time,
        Date,
        IpAddress
    }

    public delegate void DataChangedEvent(string newtext);

    public delegate void KeyboardClosedEvent(string newtext, bool canceled);
}
