/*
 * A touch keypad form for typing a time, date or IP address. ShowForm stores the mode and sets the
 * separator key's caption. Every digit and separator key goes through Button_Click, which inserts
 * the character at the caret and then clamps and rebuilds the fields for that mode. Accept and
 * Cancel report the outcome through KeyboardClosed. Backspace, Enter and Escape typed into the box
 * are routed to the matching button handlers.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Keyboard
{
  public partial class Frm_Special : Form
  {
    /// <summary>
    /// Set by ShowForm before the form appears; Button_Click reads it, and modes other than Time,
    /// Date and IpAddress skip the clamping step.
    /// </summary>
    private enumKeyboardType _type;
    /// <summary>
    /// Accept raises it with the text and false, Cancel with an empty string and true; both invoke
    /// it directly, so a handler must be attached first.
    /// </summary>
    public event KeyboardClosedEvent KeyboardClosed;

    public Frm_Special()
    {
      InitializeComponent();
    }

    private void Frm_Numeric_Load(object sender, EventArgs e)
    {

    }

    public string Value
    {
      get
      {
        return Txt_Value.Text;
      }

      set
      {
        Txt_Value.Text = value;
      }
    }

    public string Title
    {
      get
      {
        return this.Text;
      }

      set
      {
        // Null or empty falls back to a single space, the caption the designer also sets.
        if (string.IsNullOrEmpty(value))
          this.Text = " ";
        else
          this.Text = value;
      }
    }

    public new void Show(enumKeyboardType type)
    {
      ShowForm(type, false);
    }

    new public void ShowDialog(enumKeyboardType type)
    {
      ShowForm(type, true);
    }

    private void ShowForm(enumKeyboardType type, bool modal)
    {
      _type = type;

      // Any other type keeps the key's current caption, which the designer sets to ':'.
      switch (_type)
      {
        case enumKeyboardType.Time:
          Cmd_Button_Special.Text = ":";
          break;
        case enumKeyboardType.Date:
          Cmd_Button_Special.Text = "/";
          break;
        case enumKeyboardType.IpAddress:
          Cmd_Button_Special.Text = ".";
          break;
      }

      if (modal)
        ShowDialog();
      else
        Show();
    }


    private void Cmd_Button_0_Click(object sender, EventArgs e)
    {
      Button_Click(0);
    }

    private void Cmd_Button_1_Click(object sender, EventArgs e)
    {
      Button_Click(1);
    }


    private void Cmd_Button_2_Click(object sender, EventArgs e)
    {
      Button_Click(2);
    }

    private void Cmd_Button_3_Click(object sender, EventArgs e)
    {
      Button_Click(3);
    }

    private void Cmd_Button_4_Click(object sender, EventArgs e)
    {
      Button_Click(4);
    }

    private void Cmd_Button_5_Click(object sender, EventArgs e)
    {
      Button_Click(5);
    }

    private void Cmd_Button_6_Click(object sender, EventArgs e)
    {
      Button_Click(6);
    }

    private void Cmd_Button_7_Click(object sender, EventArgs e)
    {
      Button_Click(7);
    }

    private void Cmd_Button_8_Click(object sender, EventArgs e)
    {
      Button_Click(8);
    }

    private void Cmd_Button_9_Click(object sender, EventArgs e)
    {
      Button_Click(9);
    }

    /// <summary>
    /// On empty text there is nothing to remove.
    /// </summary>
    private void Cmd_Button_Backspace_Click(object sender, EventArgs e)
    {
      if (Txt_Value.TextLength == 0)
        return;

      // Always drops the last character whatever the caret position, then puts the caret at the
      // end.
      char[] str = Txt_Value.Text.ToCharArray();
      Array.Resize(ref str, str.Length - 1);
      Txt_Value.Text = new String(str);
      Txt_Value.SelectionStart = Txt_Value.TextLength;
    }

    private void Cmd_Button_Clear_Click(object sender, EventArgs e)
    {
      Txt_Value.Clear();
    }

    /// <summary>
    /// Index 0 to 9 enters that digit; 10 enters the first character of the special key's caption.
    /// </summary>
    private void Button_Click(int Index)
    {
      // A selection is deleted first, so the key replaces it.
      if (Txt_Value.SelectionLength > 0)
        Txt_Value.SelectedText = "";

      int selStart;
      char[] str = Txt_Value.Text.ToCharArray();
      // Grows the array by one and shifts characters from the caret rightwards to open a slot at
      // selStart. For example, '12:5' with the caret at 2 and key 3: '12:5' becomes '12::5', then
      // '123:5'.
      Array.Resize(ref str, str.Length + 1);
      if (Txt_Value.SelectionStart >= 0)
      {
        selStart = Txt_Value.SelectionStart;
        for (int i = str.Length - 1; i > selStart; i--)
          str[i] = str[i - 1];
      }
      else
      {
        selStart = Txt_Value.Text.Length - 1;
      }

      switch (Index)
      {
        case 0:
          str[selStart] = '0';
          break;
        case 1:
          str[selStart] = '1';
          break;
        case 2:
          str[selStart] = '2';
          break;
        case 3:
          str[selStart] = '3';
          break;
        case 4:
          str[selStart] = '4';
          break;
        case 5:
          str[selStart] = '5';
          break;
        case 6:
          str[selStart] = '6';
          break;
        case 7:
          str[selStart] = '7';
          break;
        case 8:
          str[selStart] = '8';
          break;
        case 9:
          str[selStart] = '9';
          break;
        case 10:
          str[selStart] = Cmd_Button_Special.Text.ToCharArray(0, 1)[0];
          break;
      }

      string value = new String(str);

      string[] value_split;
      switch (_type)
      {
        case enumKeyboardType.Time:
          // A non-empty part that fails to parse or exceeds 59 becomes '59', so '123:5' becomes
          // '59:5'.
          value_split = value.Split(':');

          for (int i = 0; i < value_split.Count(); i++)
            if (value_split[i] != "")
            {
              int n;
              if (!int.TryParse(value_split[i], out n) || n > 59)
                value_split[i] = "59";
            }
          // With three or more parts the first is capped at 24; since it is already at most 59,
          // only 25 to 59 change.
          if (value_split.Count() >= 3 && value_split[0] != "")
          {
            if (Convert.ToInt16(value_split[0]) > 24)
              value_split[0] = "24";
          }

          // Only the first three parts are rejoined, so text after a third ':' is dropped.
          value = value_split[0];
          if (value_split.Count() > 1)
            value += ":" + value_split[1];
          if (value_split.Count() > 2)
            value += ":" + value_split[2];
          break;

        case enumKeyboardType.Date:
          value_split = value.Split('/');

          // No range checks here; only the first three parts are kept.
          value = value_split[0];
          if (value_split.Count() > 1)
            value += "/" + value_split[1];
          if (value_split.Count() > 2)
            value += "/" + value_split[2];
          break;

        case enumKeyboardType.IpAddress:
          value_split = value.Split('.');

          // Parts over 255 or unparsable become '255', so '300.1' becomes '255.1'; only four parts
          // are rejoined.
          for (int i = 0; i < value_split.Count(); i++)
            if (value_split[i] != "")
            {
              int n;
              if (!int.TryParse(value_split[i], out n) || n > 255)
                value_split[i] = "255";
            }

          value = value_split[0];
          if (value_split.Count() > 1)
            value += "." + value_split[1];
          if (value_split.Count() > 2)
            value += "." + value_split[2];
          if (value_split.Count() > 3)
            value += "." + value_split[3];
          break;
      }

      Txt_Value.Text = value;
      // The caret goes just after the inserted character, computed from the position before
      // clamping.
      Txt_Value.SelectionStart = selStart + 1;
    }

    private void Cmd_Button_Accept_Click(object sender, EventArgs e)
    {
      KeyboardClosed(Txt_Value.Text, false);
    }

    /// <summary>
    /// The designer gives this button DialogResult.Cancel, so a modal form also closes; Accept sets
    /// no DialogResult.
    /// </summary>
    private void Cmd_Button_Cancel_Click(object sender, EventArgs e)
    {
      KeyboardClosed("", true);
    }

    private void Txt_Value_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Codes 8, 13 and 27 call the handlers with null event args. Other non-digits are swallowed.
      // Typed digits reach the box directly, without Button_Click's clamping.
      int c = (int)e.KeyChar;

      switch (c)
      {
        case 8:
          Cmd_Button_Backspace_Click(sender, null);
          break;
        case 13:
          Cmd_Button_Accept_Click(sender, null);
          break;
        case 27:
          Cmd_Button_Cancel_Click(sender, null);
          break;
        default:
          if (!Char.IsDigit(e.KeyChar))
            e.Handled = true;
          break;
      }
    }

    private void Cmd_Button_Special_Click(object sender, EventArgs e)
    {
      // Index 10 inserts the separator shown on this key.
      Button_Click(10);
    }
  }
}
