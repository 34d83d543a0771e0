/*
 * Copies values between a tree of WinForms controls and the public properties of a settings
 * object, using each control's Tag string as a property path, and can also list the differences
 * between two objects as readable text. PutSettings walks the controls depth-first and fills each
 * tagged control through ReadVariable. GetSettings walks them the same way and pushes control
 * values back through WriteVariable. Both paths end in HandleVariable, which uses getItem to parse
 * the path: dots step into child properties, brackets give indices, and a leading '@' marks a
 * value kept encrypted through the shared encrypt field. Compare_Objects recurses through
 * properties, arrays and lists, using objEqual for leaf values and Compare_ObjectsList to match
 * list items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using CommonToolsLibrary.ObjectSettings;
using Keyboard;

namespace CommonToolsLibrary.ObjectSettings
{
    public class ObjectSettings2
    {
        /// <summary>
        /// Set by either constructor, so it is non-null once an instance exists; GetEncryptedValue
        /// and GetDeEncryptedValue are its only users, reached from '@'-prefixed tags.
        /// </summary>
        private Encryptor<TwofishEngine, Sha1Digest> encrypt;

        /// <summary>
        /// When false, PutSettings and GetSettings do not descend into child controls deriving from
        /// UserControl unless their type carries AlwaysIncludeInObjectSettings; a control passed in
        /// directly is still handled, and TagsToControlsText ignores this flag entirely.
        /// </summary>
        public bool AllowUserControls { get; set; } = false;

        /// <summary>
        /// Each top-level control recurses into its own children, so one call covers the whole
        /// form.
        /// </summary>
        public void PutSettings<T>(Control.ControlCollection controls, T settings)
        {
            foreach (Control control in controls)
                PutSettings(control, settings);
        }

        public void PutSettings<T>(Control control, T settings)
        {
            String tag = "";
            try
            {
                // Tag is an object: a non-string Tag makes the cast throw and the catch turns it
                // into an empty tag, so that control is skipped but its children are still visited
                // below; a null Tag casts to null and is skipped the same way.
                tag = (String)control.Tag;
            }
            catch
            {
                tag = "";
            }
            if (!String.IsNullOrEmpty(tag))
            {
                // Control.ToString() starts with the runtime type's full name, e.g.
                // "System.Windows.Forms.TextBox, Text: abc", so the branches below match on
                // namespace-qualified names; a subclass declared in another namespace shows its
                // own name there and does not match these text checks.
                String sType = control.ToString();
                if (sType.IndexOf("TouchEditBox") > 0)
                {
                    TouchEditBox tb = (TouchEditBox)control;
                    // ReadVariable returns null when settings is null, the property is not found,
                    // or an indexed read is out of range, and in that case the control keeps its
                    // current text.
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        tb.Text = Convert.ToString(obj);
                }
                else if (sType.IndexOf("Forms.TextBox") > 0)
                {
                    TextBox tb = (TextBox)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        tb.Text = Convert.ToString(obj);
                }
                else if (sType.IndexOf("Forms.ComboBox") > 0)
                {
                    ComboBox cb = (ComboBox)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        cb.Text = Convert.ToString(obj);
                }
                else if (sType.IndexOf("Forms.CheckBox") > 0)
                {
                    CheckBox cb = (CheckBox)control;
                    Object obj = ReadVariable(settings, tag);
                    // Convert.ToBoolean accepts a bool or the strings "True"/"False" in any case;
                    // any other string throws FormatException out of PutSettings.
                    if (obj != null)
                        cb.Checked = Convert.ToBoolean(obj);
                }
                else if (sType.IndexOf("Forms.RadioButton") > 0)
                {
                    RadioButton rb = (RadioButton)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        rb.Checked = Convert.ToBoolean(obj);
                }
                else if (sType.IndexOf("Forms.ListBox") > 0)
                {
                    ListBox lb = (ListBox)control;
                    // A missing or non-list value leaves obj_list null, and the list box is then
                    // left empty.
                    IList obj_list = ReadVariable(settings, tag) as IList;
                    lb.Items.Clear();
                    if (obj_list != null)
                    foreach (Object item in obj_list)
                    {
                        lb.Items.Add(item);
                    }
                }
                else if (control is Label)
                {
                    Label lbl = (Label)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        lbl.Text = Convert.ToString(obj);
                }
                else if (control is IF_ObjectSettingsChecked)
                {
                    IF_ObjectSettingsChecked rb = (IF_ObjectSettingsChecked)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        rb.Checked = Convert.ToBoolean(obj);
                }
                else if (control is IF_ObjectSettingsSelected)
                {
                    IF_ObjectSettingsSelected rb = (IF_ObjectSettingsSelected)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        rb.Selected = Convert.ToBoolean(obj);
                }
                else if (control is IF_ObjectSettingsText)
                {
                    IF_ObjectSettingsText rb = (IF_ObjectSettingsText)control;
                    Object obj = ReadVariable(settings, tag);
                    if (obj != null)
                        rb.Text = Convert.ToString(obj);
                }
            }

            // Children are visited whether or not this control had a tag, so untagged containers
            // such as panels still pass the settings down to tagged controls inside them.
            foreach (Control ctrl in control.Controls)
            {
                if (!AllowUserControls)
                {
                    if (ctrl is UserControl)
                    {
                        // The attribute is looked up on the child's runtime type, so it must sit
                        // on the concrete UserControl class.
                        if (ctrl.GetType().GetCustomAttribute(typeof(AlwaysIncludeInObjectSettings)) == null)
                            continue;
                    }
                }
                PutSettings(ctrl, settings);
            }
        }

        /// <summary>
        /// Same top-level loop as the PutSettings overload, in the opposite direction.
        /// </summary>
        public void GetSettings<T>(Control.ControlCollection controls, T settings)
        {
            foreach (Control control in controls)
                GetSettings(control, settings);
        }

        /// <summary>
        /// Reverses PutSettings: each tagged control's current value goes into settings through
        /// WriteVariable, using the same type checks and UserControl filter. Values leave here as
        /// string, bool or List&lt;string&gt;; HandleVariable converts them to the target
        /// property's type.
        /// </summary>
        public void GetSettings<T>(Control control, T settings)
        {
            String tag = "";
            try
            {
                tag = (String)control.Tag;
            }
            catch
            {
                tag = "";
            }

            if (!String.IsNullOrEmpty(tag))
            {
                String sType = control.ToString();

                if (sType.IndexOf("TouchEditBox") > 0)
                {
                    TouchEditBox tb = (TouchEditBox)control;
                    String text = tb.Text;
                    WriteVariable(settings, tag, text);
                }
                else if (sType.IndexOf("Forms.TextBox") > 0)
                {
                    TextBox tb = (TextBox)control;
                    String text = tb.Text;
                    WriteVariable(settings, tag, text);
                }
                else if (sType.IndexOf("Forms.ComboBox") > 0)
                {
                    ComboBox cb = (ComboBox)control;
                    String text = cb.Text;
                    WriteVariable(settings, tag, text);
                }
                else if (sType.IndexOf("Forms.CheckBox") > 0)
                {
                    CheckBox cb = (CheckBox)control;
                    Boolean check = cb.Checked;
                    WriteVariable(settings, tag, check);
                }
                else if (sType.IndexOf("Forms.RadioButton") > 0)
                {
                    RadioButton cb = (RadioButton)control;
                    Boolean check = cb.Checked;
                    WriteVariable(settings, tag, check);
                }
                else if (sType.IndexOf("Forms.ListBox") > 0)
                {
                    ListBox lb = (ListBox)control;
                    // Items are stored as their ToString text, so non-string items come back as
                    // strings, and with no index in the tag the new list replaces the whole
                    // property.
                    List<String> list = new List<string>();
                    foreach (Object item in lb.Items)
                        list.Add(item.ToString());
                    WriteVariable(settings, tag, list);
                }
                else if (control is Label)
                {
                    Label lbl = (Label)control;
                    String lab = lbl.Text;
                    WriteVariable(settings, tag, lab);
                }
                else if (control is IF_ObjectSettingsChecked)
                {
                    IF_ObjectSettingsChecked rb = (IF_ObjectSettingsChecked)control;
                    Boolean check = rb.Checked;
                    WriteVariable(settings, tag, check);
                }
                else if (control is IF_ObjectSettingsSelected)
                {
                    IF_ObjectSettingsSelected rb = (IF_ObjectSettingsSelected)control;
                    Boolean sel = rb.Selected;
                    WriteVariable(settings, tag, sel);
                }
                else if (control is IF_ObjectSettingsText)
                {
                    IF_ObjectSettingsText rb = (IF_ObjectSettingsText)control;
                    String sTxt = rb.Text;
                    WriteVariable(settings, tag, sTxt);
                }
            }

            foreach (Control ctrl in control.Controls)
            {
                if (!AllowUserControls)
                {
                    if (ctrl is UserControl)
                    {
                        if (ctrl.GetType().GetCustomAttribute(typeof(AlwaysIncludeInObjectSettings)) == null)
                            continue;
                    }
                }
                GetSettings(ctrl, settings);
            }
        }

        /// <summary>
        /// Writes each control's own Tag text into its visible text, so a form shows its tag paths
        /// instead of values; it recurses into every child regardless of AllowUserControls. Unlike
        /// the settings methods, a non-string Tag is not caught here and the cast throws
        /// InvalidCastException.
        /// </summary>
        public void TagsToControlsText(Control control)
        {
            String text = "";
            if (control.Tag!=null)
            {
                text = (String)control.Tag;
            }
            String sType = control.ToString();

            if ((sType.IndexOf("Forms.TextBox") > 0) || (sType.IndexOf("TouchEditBox") > 0))
            {
                // TouchEditBox is cast to TextBox here, which requires it to derive from TextBox,
                // otherwise the cast throws.
                TextBox tb = (TextBox)control;
                tb.Text = text;
            }
            else if (sType.IndexOf("Forms.ComboBox") > 0)
            {
                ComboBox cb = (ComboBox)control;
                cb.Text = text;
            }
            else if (sType.IndexOf("Forms.CheckBox") > 0)
            {
                CheckBox cb = (CheckBox)control;
                cb.Text = text;
                }
            else if (sType.IndexOf("Forms.RadioButton") > 0)
            {
                RadioButton cb = (RadioButton)control;
                cb.Text = text;
            }
            else if (sType.IndexOf("Forms.ListBox") > 0)
            {
                ListBox lb = (ListBox)control;
                lb.Items.Clear();
                // A list box ends up with exactly one item, the tag text, or an empty string when
                // Tag is null.
                lb.Items.Add(text);
            }
            else if (control is Label)
            {
                Label lbl = (Label)control;
                lbl.Text = text;
            }
            else if (control is IF_ObjectSettingsChecked)
            {
            }
            else if (control is IF_ObjectSettingsSelected)
            {
            }
            else if (control is IF_ObjectSettingsText)
            {
                IF_ObjectSettingsText rb = (IF_ObjectSettingsText)control;
                rb.Text = text;
            }

            foreach (Control ctrl in control.Controls)
                TagsToControlsText(ctrl);
        }

        /// <summary>
        /// Returns one text line per difference and an empty string when nothing differs. Example:
        /// name "Cfg", obj1.Port = 80 and obj2.Port = 81 of type int: the property branch recurses
        /// with "Cfg - Port", Int32 is a System type, and the result is "Cfg - Port changed from
        /// '80' to '81'\r\n".
        /// </summary>
        public String Compare_Objects<T>(String name, T obj1, T obj2)
        {
            String diffs = "";
            if ((obj1 == null) && (obj2 == null))
                return "";
            if (obj1 == null)
                return "obj1=null";
            if (obj2 == null)
                return "obj2=null";

            // Only obj1's runtime type picks the branch; obj2 is assumed to be comparable in the
            // same way.
            Type type1 = obj1.GetType();

            // Matches generic List<T>, whose type name is "List`1". A List<T> also has a FullName
            // starting with "System.", so it falls into that branch as well; there both ToString
            // texts are the same type name, objEqual is true and the list diffs gathered here are
            // returned.
            if (type1.Name.StartsWith("List"))
            {
                IEnumerable<object> list1 = (obj1 as IEnumerable)?.Cast<object>();
                IEnumerable<object> list2 = (obj2 as IEnumerable)?.Cast<object>();
                diffs += Compare_ObjectsList(name, list1, list2);
            }
            // Arrays are copied into List<object> because Array only offers the non-generic
            // enumerator; a multi-dimensional array is flattened in row-major order.
            if (type1.IsArray)
            {
                Array list1 = obj1 as Array;
                Array list2 = obj2 as Array;
                List<object> objList1 = new List<object>();
                foreach (object item in list1) objList1.Add(item);
                List<object> objList2 = new List<object>();
                foreach (object item in list2) objList2.Add(item);
                diffs += Compare_ObjectsList(name, objList1, objList2);
            }
            else if (type1.GetInterface("RENLAVIA_IArray")!=null)
            {
            }
            else if (type1.FullName.StartsWith("System."))
            {
                if (objEqual(obj1, obj2))
                    return diffs;
                return String.Format("{0} changed from '{1}' to '{2}'\r\n", name, obj1, obj2);
            }
            else
            {
                // Other types are compared property by property, matched by name; properties
                // present only on obj2 are ignored, and XmlIgnore properties are left out by
                // GetProperties.
                List<ObjectPropertyClass> objPropList1 = GetProperties(obj1);
                List<ObjectPropertyClass> objPropList2 = GetProperties(obj2);
                foreach (ObjectPropertyClass p1 in objPropList1)
                {
                    ObjectPropertyClass p2 = objPropList2.Find(x => x.propertyName == p1.propertyName);
                    if (p2 != null)
                    {
                        diffs +=
                            Compare_Objects<Object>(name + " - " + p1.propertyName, p1.value, p2.value);
                    }
                }
            }
            return diffs;
        }

        /// <summary>
        /// Null, empty or whitespace input becomes "" without encryption, so blank fields stay
        /// blank in both directions.
        /// </summary>
        public String GetEncryptedValue(String value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return "";
            return encrypt.Encrypt(value);
        }

        public String GetDeEncryptedValue(String value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return "";
            return encrypt.Decrypt(value);
        }

        /// <summary>
        /// Uses two fixed key byte arrays, with UTF-8 as the text encoding handed to Encryptor.
        /// </summary>
        public ObjectSettings2()
        {
            byte[] key1 = Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_1");
            byte[] key2 = Encoding.UTF8.GetBytes("PLCHLDR2");

            encrypt = new Encryptor<TwofishEngine, Sha1Digest>(Encoding.UTF8, key1, key2);
        }

        /// <summary>
        /// A null or empty key is replaced by the built-in default, and a shorter key is padded
        /// with the default's characters at the same positions, so each key is at least as long as
        /// its default. Example: if a default has 8 characters and key2 is "ab", characters 2 to 7
        /// of the default are appended. A longer key is kept whole.
        /// </summary>
        public ObjectSettings2(String key1, String key2)
        {
            String realKey1 = "PLACEHOLDER_KEY1";
            String realKey2 = "PLCHLDR3";
            if (String.IsNullOrEmpty(key1))
                key1 = realKey1;
            if (String.IsNullOrEmpty(key2))
                key2 = realKey2;

            while (key1.Length < realKey1.Length)
                key1 += realKey1.Substring(key1.Length, 1);
            while (key2.Length < realKey2.Length)
                key2 += realKey2.Substring(key2.Length, 1);

            byte[] bKey1 = Encoding.UTF8.GetBytes(key1);
            byte[] bKey2 = Encoding.UTF8.GetBytes(key2);

            encrypt = new Encryptor<TwofishEngine, Sha1Digest>(Encoding.UTF8, bKey1, bKey2);
        }

        /// <summary>
        /// A leading '@' means the value is turned into a string and encrypted before storage, and
        /// the '@' is dropped before path parsing. The description must be non-empty, because
        /// First() throws on an empty char array.
        /// </summary>
        private void WriteVariable<T>(T settings, String description, Object value)
        {
            Object new_value = value;

            if (description.ToCharArray().First<char>().Equals('@'))
            {
                new_value = GetEncryptedValue(Convert.ToString(new_value));
                description = description.Substring(1);
            }
            // The result is discarded, so a tag naming an unknown property is silently ignored on
            // write.
            HandleVariable(true, settings, description, ref new_value);
        }

        /// <summary>
        /// Mirror of WriteVariable: the '@' is stripped before lookup and the raw stored string is
        /// decrypted after a successful read.
        /// </summary>
        private Object ReadVariable<T>(T settings, String description)
        {
            Object value = null;
            bool encrypted = false;

            if (description.ToCharArray().First<char>().Equals('@'))
            {
                description = description.Substring(1);
                encrypted = true;
            }

            // A failed lookup returns null before decryption, so PutSettings leaves the control
            // unchanged rather than showing an empty decrypted value.
            if (!HandleVariable(false, settings, description, ref value))
                return null;

            if (encrypted)
            {
                value = GetDeEncryptedValue(Convert.ToString(value));
            }

            return value;
        }

        /// <summary>
        /// Resolves one level of a tag path on settings and then recurses on the child part. With
        /// write true, value is the input; with write false, value receives the result. It returns
        /// false when settings is null or the named property is not found on the runtime type.
        /// Arrays, RENLAVIA_IArray types, List-named types and all other properties each take their
        /// own branch.
        /// </summary>
        private bool HandleVariable<T>(bool write, T settings, String description, ref Object value)
        {
            if (settings == null)
                return false;

            // Example: "Axes[2].Limit" gives name "Axes", indices {2} and child "Limit"; a plain
            // "Port" gives only a name.
            itemData data = getItem(description);
            PropertyInfo property = settings.GetType().GetProperty(data.name);

            if (property == null)
                return false;


            if (property.PropertyType.IsArray)
            {
                // Array-typed property: with no indices the whole array is read or replaced,
                // otherwise one element is.
                Object objValue = property.GetValue(settings);
                Array array = objValue as Array;
                if (write)
                {
                    if (!String.IsNullOrEmpty(data.child))
                    {
                        // To write a child path, the element is fetched first and the remaining
                        // path is applied to that element object.
                        Object obj = GetArrayValue(array, data.indices);
                        HandleVariable(write, obj, data.child, ref value);
                    }
                    else
                    {
                        if (data.indices == null)
                        {
                            property.SetValue(settings, value);
                        }
                        else
                        {
                            // SetArrayValue converts value to the element type and stores it in
                            // the same array, which is then assigned back to the property.
                            SetArrayValue(ref array, data.indices, value);
                            property.SetValue(settings, array);
                        }
                    }
                }
                else
                {
                    // The recursive call receives value both as the object to search and as the
                    // ref result: the settings parameter keeps the element, and value is then
                    // replaced by the child's value.
                    value = data.indices == null ? objValue : GetArrayValue(array, data.indices);
                    if (!String.IsNullOrEmpty(data.child))
                        HandleVariable(write, value, data.child, ref value);
                }
                return true;
            }
            else if (property.PropertyType.GetInterface("RENLAVIA_IArray")!=null)
            {
                if (data.indices == null)
                    return false;
                if (data.indices.Length < 1)
                    return false;

                object obj = property.GetValue(settings);
                PropertyInfo indexProperty = 
                    property.PropertyType.GetProperties().FirstOrDefault(x => x.Name == "Item");
                PropertyInfo minProperty =
                    property.PropertyType.GetProperties().FirstOrDefault(x => x.Name == "Min");
                PropertyInfo maxProperty =
                    property.PropertyType.GetProperties().FirstOrDefault(x => x.Name == "Max");
                PropertyInfo dimnsProperty =
                    property.PropertyType.GetProperties().FirstOrDefault(x => x.Name == "Dimensions");

                // If the property's current value is null, reflection GetValue on it throws
                // TargetException.
                int Dimensions = (int)dimnsProperty.GetValue(obj);
                if (!write)
                    value = null;
                if (data.indices.Length == Dimensions)
                {
                    Array min_array = (Array)minProperty.GetValue(obj);
                    Array max_array = (Array)maxProperty.GetValue(obj);
                    bool ok = true;
                    for (int i = 0; i < Dimensions; i++)
                        ok &= InRange(data.indices[i], (int)min_array.GetValue(i), (int)max_array.GetValue(i));
                    if (ok)
                    {
                        if (indexProperty != null)
                        {
                            // The indexer takes its arguments as boxed ints, one per dimension.
                            object[] list = new object[Dimensions];
                            for (int i = 0; i < Dimensions; i++)
                                list[i] = data.indices[i];

                            if (write)
                            {
                                if (!String.IsNullOrEmpty(data.child))
                                {
                                    Object childObj = indexProperty.GetValue(obj, list);
                                    HandleVariable(write, childObj, data.child, ref value);
                                }
                                else
                                {
                                    // Incoming control values are usually strings or bools, so
                                    // they are converted to the indexer's type before storing.
                                    Object new_value = ConvertObject(value, indexProperty.PropertyType);
                                    indexProperty.SetValue(obj, new_value, list);
                                }
                            }
                            else
                            {
                                value = indexProperty.GetValue(obj, list);
                                if (!String.IsNullOrEmpty(data.child))
                                    HandleVariable(write, value, data.child, ref value);
                            }
                        }
                    }
                }
                return true;
            }
            else if (property.PropertyType.Name.StartsWith("List"))
            {
                Object objValue = property.GetValue(settings);
                if (data.indices == null)
                {
                    if (write)
                    {
                        // The incoming object is assigned as is, so it must already be assignable
                        // to the property type, such as the List<string> built by GetSettings for
                        // a List<string> property; otherwise SetValue throws ArgumentException.
                        property.SetValue(settings, value);
                    }
                    else
                    {
                        value = objValue as IList;
                        if (!String.IsNullOrEmpty(data.child))
                            HandleVariable(write, value, data.child, ref value);
                    }
                    return true;
                }
                if (data.indices.Length < 1)
                    return false;
                // A null list property makes list.Count throw NullReferenceException.
                IList list = objValue as IList;
                if (InRange(data.indices[0], 0, list.Count - 1))
                {
                    if (write)
                    {
                        if (!String.IsNullOrEmpty(data.child))
                        {
                            HandleVariable(write, list[data.indices[0]], data.child, ref value);
                        }
                        else
                        {
                            // The element type comes from the runtime list's generic argument,
                            // with object as the fallback for a non-generic list; the same list is
                            // then assigned back to the property.
                            list[data.indices[0]] = ConvertObject(value, list.GetType().GetGenericArguments().FirstOrDefault() ?? typeof(object));
                            property.SetValue(settings, list);
                        }
                    }
                    else
                    {
                        value = list[data.indices[0]];
                        if (!String.IsNullOrEmpty(data.child))
                            HandleVariable(write, value, data.child, ref value);
                    }
                    return true;
                }
                else
                    value = null;
                return false;
            }
            else
            {
                // Indices here become indexer arguments, so a tag like "Item[3]" reaches an
                // indexed property; for an ordinary property the array stays null.
                object[] array = null;
                if (data.indices != null)
                {
                    array = new object[data.indices.Length];
                    for (int i = 0; i < data.indices.Length; i++)
                        array[i] = data.indices[i];
                }
                
                if (write)
                {
                    if (!String.IsNullOrEmpty(data.child))
                    {
                        Object objValue = property.GetValue(settings,array);
                        // Unlike the array and list branches, this branch returns the nested
                        // result, so a missing child property shows up as false.
                        return HandleVariable(write, objValue, data.child, ref value);
                    }
                    // ConvertObject runs outside the try, so a conversion error still propagates;
                    // only SetValue failures are caught and printed to the debug output.
                    Object new_value = ConvertObject(value, property.PropertyType);
                    try
                    {
                        property.SetValue(settings, new_value, array);
                    }
                    catch (Exception)
                    {
                        Debug.Print( String.Format("Error writing {0} to {1}", description, value));
                    }
                }
                else
                {
                    value = property.GetValue(settings, array);
                    if (!String.IsNullOrEmpty(data.child))
                    {
                        return HandleVariable(write, value, data.child, ref value);
                    }
                }
                return true;
            }

        }

        /// <summary>
        /// Inclusive range test. Example: InRange(3, 0, 3) is true and InRange(4, 0, 3) is false.
        /// </summary>
        private bool InRange(int value, int min, int max)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;
            return true;
        }

        /// <summary>
        /// Splits at the first '.': the left part is parsed for name and indices, and the rest is
        /// kept unparsed as child for the next HandleVariable level. Example:
        /// "Axes[2].Limits[0,1].Max" gives name "Axes", indices {2} and child "Limits[0,1].Max".
        /// </summary>
        private itemData getItem(string description)
        {
            itemData data = new itemData();

            int sepChar = description.IndexOf('.');
            if (sepChar >= 0)
            {
                data = getItem(description.Substring(0, sepChar));
                data.child = description.Substring(sepChar + 1);
                return data;
            }

            sepChar = description.IndexOf('[');
            if (sepChar == -1)
            {
                data.name = description;
                return data;
            }

            // With no ']' after '[', endChar is -1 and Substring throws
            // ArgumentOutOfRangeException.
            int endChar = description.IndexOf(']',sepChar+1);
            String indices = description.Substring(sepChar + 1, endChar - sepChar - 1);
            String[] items = indices.Split(new[] { ',' });
            data.name = description.Substring(0, sepChar);
            data.indices = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                int value = 0;
                // Entries that do not parse become 0. Example: "Grid[1,x]" gives {1,0}, and
                // "Name[]" splits into one empty entry and gives {0}.
                int.TryParse(items[i], out value);
                data.indices[i] = value;
            }
            return data;
        }

        /// <summary>
        /// Does nothing for an empty array or an empty index list. With more than five indices,
        /// only the first five are passed.
        /// </summary>
        private void SetArrayValue(ref Array array, int[] indices, Object value)
        {
            if (array.Length > 0 )
            {
                if (indices.Length>0)
                {
                    // The element type comes from the element at all-zero indices, so a null
                    // element there makes GetType throw NullReferenceException.
                    Type arrayType = array.GetValue(new int[array.Rank]).GetType();
                    Object new_value = ConvertObject(value, arrayType);
                    switch (indices.Length)
                    {
                        case 1: array.SetValue(new_value, indices[0]); break;
                        case 2: array.SetValue(new_value, indices[0], indices[1]); break;
                        case 3: array.SetValue(new_value, indices[0], indices[1], indices[2]); break;
                        case 4: array.SetValue(new_value, new int[4] { indices[0], indices[1], indices[2], indices[3] }); break;
                        default: array.SetValue(new_value, new int[5] { indices[0], indices[1], indices[2], indices[3], indices[4] }); break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an empty array or an empty index list; with more than five indices,
        /// only the first five are used.
        /// </summary>
        private Object GetArrayValue(Array array, int[] indices)
        {
            if (array.Length>0)
            {
                switch (indices.Length)
                {
                    case 0: break;
                    case 1: return array.GetValue(indices[0]);
                    case 2: return array.GetValue(indices[0], indices[1]);
                    case 3: return array.GetValue(indices[0], indices[1], indices[2]);
                    case 4: return array.GetValue( new int[4]{ indices[0], indices[1], indices[2], indices[3] } );
                    default: return array.GetValue( new int[5]{ indices[0], indices[1], indices[2], indices[3], indices[4] } );
                }
            }
            return null;
        }

        /// <summary>
        /// Converts control values, usually strings or bools, to a property's type. Types are
        /// compared by short Name only. Enums are parsed from text, and a parse failure gives null.
        /// An empty string becomes false for Boolean and "0" for everything else, so "" into Int32
        /// ends as 0. A null value makes value.GetType() throw NullReferenceException.
        /// </summary>
        private Object ConvertObject(Object value, Type type)
        {
            Object obj = null;
            if (value.GetType().Name == type.Name)
                obj = value;
            else if (type.IsEnum)
            {
                try { obj = Enum.Parse(type, Convert.ToString(value)); }
                catch { obj = null; }
            }
            else
            {
                if (value.GetType().Name == "String")
                {
                    if (String.IsNullOrEmpty((String)value))
                    {
                        if (type.Name == "Boolean")
                            return false;
                        value = "0";
                    }
                }
                if (type.Name=="Single")
                    obj = (float)MyConvert.ToDouble(value as String);
                else if (type.Name == "Double")
                    obj = (double)MyConvert.ToDouble(value as String);
                else
                    obj = Convert.ChangeType(value, type);
            }
            return obj;
        }

        /// <summary>
        /// Both null gives "", exactly one null gives "Null object", and two empty lists give "".
        /// The first element found decides the mode: System types are compared by position, and
        /// other types are matched by their primary-key properties or, when they have none, by
        /// position and property.
        /// </summary>
        private String Compare_ObjectsList(String name, IEnumerable<object> objList1, IEnumerable<object> objList2)
        {
            String diffs = "";
            if ((objList1 == null) && (objList2 == null)) return diffs;
            if ((objList1 == null) || (objList2 == null)) return "Null object";

            List<object> list1 = objList1.ToList();
            List<object> list2 = objList2.ToList();
            bool[] done = new bool[list2.Count];

            Type type = null;

            if (list1.Any())
                type = list1.First().GetType();
            else if (list2.Any())
                type = list2.First().GetType();
            else
                return diffs;

            if (type.FullName.StartsWith("System."))
            {
                // For framework element types, a size difference is reported as one line and no
                // element is compared.
                if (list1.Count != list2.Count)
                    return "Different size for " + name + "\r\n";
                String localDiffs = "";
                for (int i = 0; i < list1.Count; i++ )
                {
                    if (!objEqual(list1[i], list2[i]))
                        localDiffs += String.Format("Different listitem{0} in list {1}\r\n", i, name);
                }
                return localDiffs ;
            }

            // Each list1 item is searched in list2 by primary-key values; a matched list2 item is
            // marked in done, and unmarked ones are reported as removed at the end.
            for (int i = 0; i < list1.Count; i++)
            {
                // only properties that are marked as primary key.
                var propList1_1 = GetProperties(list1[i]).Where(x => x.primaryValue).ToList();
                bool found = false;

                if (propList1_1.Any())
                {
                    for (int j = 0; j < list2.Count; j++)
                    {
                        var propList2_1 = GetProperties(list2[j]).Where(x => x.primaryValue).ToList();
                        if (propList2_1.Any())
                        {
                            // A candidate starts as a match and is cleared on the first key
                            // property whose value differs; key properties with no same-named
                            // counterpart do not clear it.
                            found = true;
                            foreach (var prop1 in propList1_1)
                            {
                                var propList2_2 = propList2_1.Where(x => x.propertyName == prop1.propertyName);

                                if (propList2_2.Any())
                                {
                                    foreach (var prop2 in propList2_2)
                                    {
                                        if (!objEqual(prop1.value, prop2.value))
                                        {
                                            found = false;
                                            break;
                                        }
                                    }
                                }
                                if (!found)
                                {
                                    break;
                                }
                            }
                        }
                        if (found)
                        {
                            done[j] = true;
                            String primary = String.Format("[{0}]", i);
                            // The label lists non-Guid key values, e.g. "with Id=3, Name=Pump",
                            // and falls back to "[i]" when all keys are Guids.
                            var primList = propList1_1.Where( x => x.value.GetType().Name != "Guid");
                            if (primList.Any())
                            {
                                primary = "with ";
                                foreach (var item in primList)
                                    primary += String.Format( "{0}={1}, ",item.propertyName, item.value);
                                primary = primary.Substring(0, primary.Length - 2);
                            }
                            diffs += Compare_Objects(String.Format("{0}[{1}] {2}", name, i, primary),
                                list1[i], list2[j]);
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (list1[i] != null)
                        {
                            diffs += String.Format("new {0}[{1}].{2},", name, i, list1[i].GetType().Name);
                            foreach (var prop1 in propList1_1.Where(x => x.value.GetType().Name != "Guid"))
                                diffs += String.Format("{0}={1}, ", prop1.propertyName, prop1.value);
                            diffs += "\r\n";
                        }
                        else
                        {
                            // This assigns rather than appends, so earlier differences in diffs
                            // are replaced by this message.
                            diffs = "Empy list " + name;
                        }
                    }
                }
                else
                {
                    // Items without primary keys are paired by position; any list1 index past the
                    // end of list2 is reported as new.
                    if (i > list2.Count - 1)
                    {
                        diffs += String.Format("New list element {0}[{1}]\r\n", name, i);
                    }
                    else
                    {
                        var propList1 = GetProperties(list1[i]);
                        var propList2 = GetProperties(list2[i]);
                        // Properties are paired by position in the reflected order, and each
                        // differing property adds its own line for the element.
                        for (int j = 0; j < propList1.Count(); j++)
                        {
                            if (!objEqual(propList1[j].value, propList2[j].value))
                            {
                                diffs += String.Format("List element {0}[{1}] changed from \r\n", name, i);
                            }
                            done[i] = true;
                        }
                    }
                }
            }
            // Any list2 item not marked done was matched by no list1 item and is reported as
            // removed, with its non-Guid key values.
            for (int i = 0; i < list2.Count; i++)
            {
                if (!done[i])
                {
                    var propList2 = GetProperties(list2[i]).Where(x => x.primaryValue);

                    diffs = diffs + "removed "+ list2[i].GetType().Name+",";
                    foreach (var prop2 in propList2.Where(x => x.value.GetType().Name != "Guid"))
                        diffs += String.Format("{0}={1}, ", prop2.propertyName, prop2.value);
                    diffs += "\r\n";
                }
            }
            return diffs;
        }

        /// <summary>
        /// Returns one entry per public property with its current value and whether it has
        /// ObjectComparisonPrimaryKeyAttribute; properties with XmlIgnoreAttribute are left out. A
        /// null object gives an empty list.
        /// </summary>
        private List<ObjectPropertyClass> GetProperties(Object obj)
        {
            List<ObjectPropertyClass> list = new List<ObjectPropertyClass>();

            if (obj == null)
                return list;

            Type type = obj.GetType();

            if (type.IsArray)
            {
                Array arr = obj as Array;
                type = arr.GetValue(0).GetType();
            }
            foreach (PropertyInfo property in type.GetProperties())
            {
                ObjectPropertyClass item = new ObjectPropertyClass();
                item.propertyName = property.Name;
                item.value = property.GetValue(obj);
                var attrs = property.GetCustomAttributes(false);
                if (!attrs.Where(x => x is System.Xml.Serialization.XmlIgnoreAttribute).Any())
                {
                    item.primaryValue = attrs.Where(x => x is ObjectComparisonPrimaryKeyAttribute).Any();
                    item.done = false;
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Null equals only null, and different runtime types are never equal. Double and float
        /// values count as equal within 0.0001, e.g. 1.00001 and 1.00005. Everything else is
        /// compared by ToString text, so two objects whose ToString is not overridden give the same
        /// type name and count as equal.
        /// </summary>
        bool objEqual(Object obj1, Object obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;
            if (obj1 == null)
                return false;
            if (obj2 == null)
                return false;
            if (obj1.GetType() != obj2.GetType())
                return false;

            if (obj1 is double)
            {
                double d1 = (double)obj1;
                double d2 = (double)obj2;
                return Math.Abs(d1 - d2) < 0.0001;
            }
            else if ( obj1 is float)
            {
                float d1 = (float)obj1;
                float d2 = (float)obj2;
                return Math.Abs(d1 - d2) < 0.0001;
            }
            else
                return obj1.ToString() == obj2.ToString();
        }

        /// <summary>
        /// Parsed form of one tag path level, filled by getItem: the property name, the bracket
        /// indices or null when there are none, and the unparsed remainder after the first dot or
        /// null.
        /// </summary>
        private class itemData
        {
            public String name;
            public int[] indices;
            public String child;
        }

        /// <summary>
        /// One reflected property as used by the comparison code; primaryValue selects the
        /// properties used to match list items.
        /// </summary>
        private class ObjectPropertyClass
        {
            public String propertyName;
            public object value;
            public Boolean primaryValue;
            public Boolean done;
        }
    }
}
