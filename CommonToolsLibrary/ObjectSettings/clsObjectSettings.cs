/*
 * Keeps a flat list of tag/value entries in step with the tagged controls of a WinForms control
 * tree, saves and loads that list as XML, and maps it onto the public properties of any settings
 * object by reflection. RetreiveSettings walks the controls into lstSettings, keyed by control
 * Name plus parent Name, and SetSettings writes matching entries back. SettingsToTags and
 * TagsToSettings pair entries with properties whose names the Tag matches, following dotted paths
 * and [index] list elements through GetPropertyValue and SetPropertySettings. A Tag beginning with
 * '@' keeps text values encrypted in the list and file, and they are decrypted again when written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using System.Security.Cryptography;

namespace CommonToolsLibrary.ObjectSettings
{
    public class clsObjectSettings
    {
        /// <summary>
        /// The state shared by every public method: one entry per tagged control, identified by
        /// Name and Parent (the immediate container's Name) and carrying the control's Tag and its
        /// value as a string. GetSettings rebuilds it, Load replaces it, and the mapping methods
        /// read or update each entry's Value in place.
        /// </summary>
        private List<clsObjectProperties> lstSettings = new List<clsObjectProperties>();
        private List<clsObjectStringFormat> stringFormats = new List<clsObjectStringFormat>();
        /// <summary>
        /// Path used by Save() and by the Load overloads that take no file name; nothing here
        /// assigns it, so it must be set before those calls.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Exposes the field itself, so callers add or change formats on this very list; there is
        /// no setter to replace it.
        /// </summary>
        public List<clsObjectStringFormat> StringFormats { get { return stringFormats; } }
#region Public Functions

        /// <summary>
        /// Builds the cipher used for '@' tags from the BouncyCastle Twofish engine and SHA-1
        /// digest, passing the UTF-8 bytes of two fixed strings as key and IV, so every instance
        /// receives the same key and IV bytes.
        /// </summary>
        public clsObjectSettings()
        {
            byte[] key = System.Text.Encoding.UTF8.GetBytes(@"ENCRYPTION_KEY_PLACEHOLDER");
            byte[] iv = System.Text.Encoding.UTF8.GetBytes(@"123454C1");
            encrypt = new Encryptor<Org.BouncyCastle.Crypto.Engines.TwofishEngine, Org.BouncyCastle.Crypto.Digests.Sha1Digest>(System.Text.Encoding.UTF8, key, iv);
        }


        /// <summary>
        /// Rebuilds lstSettings from the controls. Clearing first matters because collect mode only
        /// appends: a second call would otherwise duplicate every entry, and SetSettings, which
        /// takes the first match, would keep seeing the older values.
        /// </summary>
        public void GetSettings(System.Windows.Forms.Control.ControlCollection controls)
        {
            lstSettings.Clear();
            RetreiveSettings("",controls, false);
        }
        /// <summary>
        /// Reads the controls and then copies the collected values into the matching public
        /// properties of settings.
        /// </summary>
        public void GetSettings<T>(Control.ControlCollection controls, T settings)
        {
            GetSettings(controls);
            TagsToSettings(settings);
        }
        /// <summary>
        /// Pushes the current lstSettings, typically just loaded from file, onto the controls
        /// without changing the list.
        /// </summary>
        public void PutSettings(System.Windows.Forms.Control.ControlCollection controls)
        {
            SetSettings("",controls);
        }
        /// <summary>
        /// Writes an object's property values into the controls. The list is rebuilt from the
        /// controls first because SettingsToTags only overwrites the Value of existing entries and
        /// never creates any; without that step a tag with no entry would leave its control
        /// unchanged. Entries previously loaded from file are discarded by that rebuild.
        /// </summary>
        public void PutSettings<T>(System.Windows.Forms.Control.ControlCollection controls, T settings)
        {
            GetSettings(controls);
            SettingsToTags<T>(settings);
            SetSettings("", controls);
        }



        public void SettingsToTags<T>(T settings)
        {
            // The runtime type is preferred so that properties of a derived object are found even
            // when T is a base type or object.
            Type l_settings_type = typeof(T);
            if (settings != null)
                l_settings_type = settings.GetType();

            PropertyInfo[] props = l_settings_type.GetProperties();
            foreach (PropertyInfo prop in props)
            {
                // Matching is on whole property names: a property 'Port' does not pick up a tag
                // 'PortNumber', because the prefix forms require a following '.' or '['.
                IEnumerable<clsObjectProperties> Values = lstSettings.Where(x => x.Tag.Equals(prop.Name)
                                                                                 || x.Tag.Equals("@" + prop.Name)
                                                                                 || x.Tag.StartsWith(prop.Name + ".")
                                                                                 || x.Tag.StartsWith(prop.Name + "["));
                if (Values != null)
                    foreach (clsObjectProperties l_Value in Values)
                    {
                        // Dotted tags on list-typed properties are resolved per element: for
                        // 'Hosts[0].Name' the element at index 0 is fetched and GetPropertyValue
                        // walks 'Name' on it. The type test only checks that the type name
                        // contains 'List'.
                        if (prop.PropertyType.Name.IndexOf("List") >= 0 && l_Value.Tag.Contains("."))
                        {
                            bool lPropertySet = false;
                            System.Collections.IList lObject = prop.GetValue(settings,null) as System.Collections.IList;

                            string lTagName = l_Value.Tag;
                            string lTagPrefix = prop.Name + "[";
                            if (lTagName.StartsWith(lTagPrefix))
                            {
                                // Removing 'Hosts[' leaves '0].Name'; the text before ']' is the
                                // index, here 0.
                                string lListRemTagName = lTagName.Remove(0,lTagPrefix.Length);
                                int lListlength = lListRemTagName.IndexOf("]");
                                int iLstIndex = -1;
                                if (int.TryParse(lListRemTagName.Substring(0,lListlength),out iLstIndex))
                                    if (iLstIndex < lObject.Count)
                                    {
                                        object lInterObject = lObject[iLstIndex];
                                        l_Value.Value = GetPropertyValue(lTagName, lInterObject);
                                        lPropertySet = true;
                                    }
                            }
                            // Reached for a dotted tag without a leading index, or with an index
                            // that fails to parse or is at or beyond Count; the whole list is then
                            // stored as XML instead of a single element.
                            if (!lPropertySet)
                            {
                                StringWriter textWriter = new StringWriter();
                                XmlSerializer xmlFormat = new XmlSerializer(prop.PropertyType);
                                xmlFormat.Serialize(textWriter, prop.GetValue(settings,null));
                                l_Value.Value = textWriter.ToString();
                            }
                        }
                        else
                        {
                            // Scalars, nested objects and undotted list tags such as 'Values[2]'
                            // all go through GetPropertyValue with the full tag. A null property
                            // leaves the entry's previous Value untouched.
                            object lPropertyValue = prop.GetValue(settings,null);
                            string lTagName = l_Value.Tag;
                            if (lPropertyValue != null)
                            {
                                l_Value.Value = GetPropertyValue(lTagName, lPropertyValue);
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Re-reads the controls in compare mode without changing lstSettings. Returns true as soon
        /// as one tagged control has no entry with its Name and Parent, or has a differing value.
        /// Entries that have no matching control are not considered.
        /// </summary>
        public bool CheckSettingsChanged(System.Windows.Forms.Control.ControlCollection controls)
        {

            return !RetreiveSettings("", controls, true);
        }

        public void Save()
        {
            Save(FileName);
        }
        /// <summary>
        /// Creates or overwrites the file and writes the whole list with XmlSerializer, one element
        /// per entry, with '@' values already in encrypted form.
        /// </summary>
        public void Save(string FileName)
        {
            string _FileName = FileName;
            FileStream fsSettings = File.Create(_FileName);
            XmlSerializer serializer = new XmlSerializer(lstSettings.GetType());


            serializer.Serialize(fsSettings, lstSettings);
            fsSettings.Close();
        }



        /// <summary>
        /// Loads lstSettings from FileName without mapping it onto any object.
        /// </summary>
        public bool Load<T>()
        {
            return Load(FileName);
        }
        /// <summary>
        /// Loads from FileName and, only when that succeeds, copies the entries into the properties
        /// of settings. Returns false when the file is missing or unreadable, leaving settings
        /// unchanged.
        /// </summary>
        public bool Load<T>(T settings)
        {

            if (Load(FileName))
            {
                TagsToSettings(settings);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false when the file does not exist or cannot be deserialized. In both cases
        /// lstSettings keeps its previous contents, because the field is only assigned after
        /// Deserialize succeeds. On success the whole list is replaced, so entries absent from the
        /// file are dropped.
        /// </summary>
        public bool Load(string FileName)
        {
            string _filename = FileName;
            bool LoadOK = false;
            if (File.Exists(_filename))
            {
                LoadOK = true;
                XmlSerializer serializer = null;
                FileStream fsSettings = null;
                try
                {
                    serializer = new XmlSerializer(lstSettings.GetType());
                    fsSettings = new FileStream(_filename, FileMode.Open);
                    // The whole file is read into a byte array and deserialized from memory; the
                    // finally block closes the file stream on both success and failure.
                    byte[] dataArray = new byte[fsSettings.Length];
                    fsSettings.Read(dataArray, 0, (int)fsSettings.Length);
                    MemoryStream mStream = new MemoryStream(dataArray);
                    lstSettings = (List<clsObjectProperties>)serializer.Deserialize(mStream);
                }
                catch (Exception)
                {
                    // Any failure, from opening the file to malformed XML, is reported only
                    // through the false return.
                    LoadOK = false;
                }
                finally
                {
                    if (fsSettings != null) fsSettings.Close();
                }
            }
            return LoadOK;
        }
        /// <summary>
        /// Same as Load&lt;T&gt;(settings), but with an explicit file name instead of FileName.
        /// </summary>
        public bool load<T>(string Filename, T settings)
        {
            if (Load(Filename))
            {
                TagsToSettings<T>(settings);
                return true;
            }
            else
                return false;
        }

#endregion

#region Private Functions
        /// <summary>
        /// Shared by the encrypt and decrypt helpers; created once in the constructor.
        /// </summary>
        private Encryptor<Org.BouncyCastle.Crypto.Engines.TwofishEngine, Org.BouncyCastle.Crypto.Digests.Sha1Digest> encrypt;
        private bool GetEncryptedValue(ref string tag, ref string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            if (string.IsNullOrEmpty(tag)) return false;
            // An empty tag is rejected first, so First() on the character array always has an
            // element.
            if (!tag.ToCharArray().First().Equals('@')) return false;
            
            tag = tag.Substring(1);
            value = encrypt.Encrypt(value);

            return true;
        }
        /// <summary>
        /// Counterpart of GetEncryptedValue: decrypts value in place when the tag starts with '@'.
        /// The tag itself is left as it is; only its first character is checked.
        /// </summary>
        private bool GetDeEncryptedValue(string tag ,ref string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            if (string.IsNullOrEmpty(tag)) return false;
            if (!tag.ToCharArray().First().Equals('@')) return false;

            value = encrypt.Decrypt(value);
            return true;
        }

        /// <summary>
        /// Walks the control tree depth first. With CheckChanged false it appends one entry per
        /// tagged, recognised control. With true it appends nothing and returns false at the first
        /// control whose entry is missing or whose value differs, and that false propagates up
        /// through every recursion level. The branches are tested in order, so a control
        /// implementing several settings interfaces is handled only by the first that matches.
        /// </summary>
        private bool RetreiveSettings(string parent,System.Windows.Forms.Control.ControlCollection controls, bool CheckChanged)
        {

            foreach (Control control in controls)
            {
                // Controls are recognised from the text of ToString(), which for WinForms controls
                // begins with the full type name, e.g. 'System.Windows.Forms.TextBox, Text: ...'.
                // The '> 0' test holds because 'Forms.TextBox' sits after 'System.Windows.' in
                // that name.
                string controlObject = control.ToString();
                if ((controlObject.IndexOf("Forms.TextBox") > 0) || (controlObject.IndexOf("TouchEditBox") > 0))
                {
                    // Because of this cast, a control recognised through the 'TouchEditBox' text
                    // must derive from TextBox, or an InvalidCastException is thrown.
                    System.Windows.Forms.TextBox txtBox = (System.Windows.Forms.TextBox)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = txtBox.Name;
                    if (txtBox.Tag != null)
                        prop.Tag = txtBox.Tag.ToString();
                    else
                        prop.Tag = "";

                    // The encryption helper receives this copy of the tag, so prop.Tag keeps its
                    // '@'. SetSettings and TagsToSettings later rely on that prefix to decrypt.
                    string l_Tag_withoutEncoding = prop.Tag;
                    prop.Value = txtBox.Text;
                    // prop.Value is passed by reference, which requires Value to be a field.
                    // Afterwards it holds ciphertext for '@' tags.
                    GetEncryptedValue(ref l_Tag_withoutEncoding, ref prop.Value);
                    // An untagged control is skipped with continue, which also skips the recursion
                    // at the end of the loop, so this method does not visit the children of
                    // untagged recognised controls. Containers it does not recognise, such as
                    // panels, are still descended into.
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        // Lookup is by Name and immediate Parent, not by Tag; if two entries share
                        // both, Find returns the first.
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (controlObject.IndexOf("Forms.ComboBox") > 0)
                {
                    System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = comboBox.Name;
                    if (comboBox.Tag != null)
                        prop.Tag = comboBox.Tag.ToString();
                    else
                        prop.Tag = "";

                    string l_Tag_withoutEncoding = prop.Tag;
                    prop.Value = comboBox.Text;
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (controlObject.IndexOf("Forms.CheckBox") > 0)
                {
                    System.Windows.Forms.CheckBox chkBox = (System.Windows.Forms.CheckBox)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = chkBox.Name;
                    // Check states are stored as bool.ToString(), 'True' or 'False', the exact
                    // strings SetSettings compares against.
                    prop.Value = chkBox.Checked.ToString();
                    if (chkBox.Tag != null)
                        prop.Tag = chkBox.Tag.ToString();
                    else
                        prop.Tag = "";
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (controlObject.IndexOf("Forms.RadioButton") > 0)
                {
                    System.Windows.Forms.RadioButton rBtn = (System.Windows.Forms.RadioButton)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = rBtn.Name;
                    prop.Value = rBtn.Checked.ToString();
                    if (rBtn.Tag != null)
                        prop.Tag = rBtn.Tag.ToString();
                    else
                        prop.Tag = "";
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (controlObject.IndexOf("Forms.ListBox") > 0)
                {
                    System.Windows.Forms.ListBox lstBox = (System.Windows.Forms.ListBox)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = lstBox.Name;
                    // Items are stored by their ToString() text, so object items come back from
                    // SetSettings as plain strings.
                    List<string> SaveStringList = new List<string>();
                    foreach (object item in lstBox.Items)
                        SaveStringList.Add(item.ToString());

                    // The string list is serialized to an XML document that becomes the entry's
                    // Value. In compare mode the whole XML text is compared, so item order
                    // matters.
                    StringWriter textWriter = new StringWriter();
                    XmlSerializer xmlFormat = new XmlSerializer(SaveStringList.GetType());
                    xmlFormat.Serialize(textWriter, SaveStringList);
                    prop.Value = textWriter.ToString();
                    if (lstBox.Tag != null)
                        prop.Tag = lstBox.Tag.ToString();
                    else
                        prop.Tag = "";
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (control is System.Windows.Forms.Label)
                {
                    // Labels are matched by type rather than by ToString(), and their text takes
                    // the same '@' encryption path as text boxes.
                    System.Windows.Forms.Label lblBox = (System.Windows.Forms.Label)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = lblBox.Name;
                    if (lblBox.Tag != null)
                        prop.Tag = lblBox.Tag.ToString();
                    else
                        prop.Tag = "";

                    string l_Tag_withoutEncoding = prop.Tag;
                    prop.Value = lblBox.Text;
                    GetEncryptedValue(ref l_Tag_withoutEncoding, ref prop.Value);

                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (control is IF_ObjectSettingsChecked)
                {
                    // Controls implementing the checked interface store their Checked flag as
                    // 'True' or 'False', as check boxes do.
                    IF_ObjectSettingsChecked item = (IF_ObjectSettingsChecked)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = control.Name;
                    prop.Value = item.Checked.ToString();
                    if (control.Tag != null)
                        prop.Tag = control.Tag.ToString();
                    else
                        prop.Tag = "";
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (control is IF_ObjectSettingsSelected)
                {
                    IF_ObjectSettingsSelected item = (IF_ObjectSettingsSelected)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = control.Name;
                    // Selected is stored the same way, as 'True' or 'False'.
                    prop.Value = item.Selected.ToString();
                    if (control.Tag != null)
                        prop.Tag = control.Tag.ToString();
                    else
                        prop.Tag = "";
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                else if (control is IF_ObjectSettingsText)
                {
                    IF_ObjectSettingsText item = (IF_ObjectSettingsText)(object)control;
                    clsObjectProperties prop = new clsObjectProperties();
                    prop.Parent = parent;
                    prop.Name = control.Name;
                    if (control.Tag != null)
                        prop.Tag = control.Tag.ToString();
                    else
                        prop.Tag = "";
                    string l_Tag_withoutEncoding = prop.Tag;
                    // Text from the interface is encrypted for '@' tags exactly as for text boxes.
                    prop.Value = item.Text;
                    GetEncryptedValue(ref l_Tag_withoutEncoding, ref prop.Value);
                    if (prop.Tag == "")
                        continue;
                    if (!CheckChanged)
                        lstSettings.Add(prop);
                    else
                    {
                        clsObjectProperties Setting = lstSettings.Find(x => x.Name.Equals(prop.Name) && x.Parent.Equals(prop.Parent));
                        if (Setting == null)
                            return false;
                        if (!(Setting.Value.Equals(prop.Value)))
                            return false;
                    }
                }
                // Every control that reaches this point is searched for children, with its own
                // Name as their Parent. In compare mode a false from any descendant ends the whole
                // walk.
                if (!RetreiveSettings(control.Name, control.Controls, CheckChanged))
                    return false;
            }
            // Every tagged control matched its entry (or, in collect mode, was added).
            return true;
        }

        /// <summary>
        /// Writes entries back into the control tree, mirroring RetreiveSettings: the same type
        /// tests and the same Name plus Parent lookup, using the first matching entry. A recognised
        /// control with no entry keeps its state, and continue again skips its children. Tag is not
        /// used for matching, only to decide on decryption.
        /// </summary>
        private void SetSettings(string parent, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string controlObject = control.ToString();
                if ((controlObject.IndexOf("Forms.TextBox") > 0) || (controlObject.IndexOf("TouchEditBox") > 0))
                {
                    TextBox textbox = (TextBox)(object)control;
                    var settings = lstSettings.Where(x=>x.Name.Equals(textbox.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    string value = setting.Value;
                    // The stored Tag still starts with '@' for encrypted values, so the text is
                    // decrypted before it is shown.
                    GetDeEncryptedValue(setting.Tag,ref value);
                    textbox.Text = value;
                }
                else if (controlObject.IndexOf("Forms.ComboBox") > 0)
                {
                    ComboBox combobox = (ComboBox)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(combobox.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    string value = setting.Value;
                    // Selection is cleared first, so a stored text that matches no item leaves the
                    // combo box with nothing selected. Items are compared by ToString() ignoring
                    // case, and the first match wins.
                    combobox.SelectedIndex = -1;
                    for (var i = 0; i < combobox.Items.Count; i++)
                    {
                        if (combobox.Items[i].ToString().ToUpper() == value.ToUpper())
                        {
                            combobox.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else if (controlObject.IndexOf("Forms.CheckBox") > 0)
                {
                    CheckBox checkbox = (CheckBox)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(checkbox.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    // Any value other than exactly 'True' unchecks the box, including 'true' or an
                    // empty string.
                    if (setting.Value.Equals("True"))
                        checkbox.Checked = true;
                    else
                        checkbox.Checked = false;
                }
                else if (controlObject.IndexOf("Forms.RadioButton") > 0)
                {
                    RadioButton radiobutton = (RadioButton)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(radiobutton.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    if (setting.Value.Equals("True"))
                        radiobutton.Checked = true;
                    else
                        radiobutton.Checked = false;
                }
                else if (controlObject.IndexOf("Forms.ListBox") > 0)
                {
                    ListBox lstbox = (ListBox)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(lstbox.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    // A value that is not a valid XML string list leaves lst empty, so the list
                    // box ends up cleared rather than unchanged.
                    StringReader stringReader = new StringReader(setting.Value);
                    XmlSerializer xmlFormat = new XmlSerializer(typeof(List<string>));
                    List<string> lst = new List<string>();
                    try
                    {
                        lst = (List<string>)xmlFormat.Deserialize(stringReader);
                    }
                    catch (Exception)
                    {
                    }
                    lstbox.Items.Clear();
                    foreach (var item in lst)
                    {
                        lstbox.Items.Add(item);
                    }
                }
                else if (control is Label)
                {
                    Label label = (Label)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(label.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;

                    var setting = settings.First();
                    string value = setting.Value;
                    // Labels decrypt '@' values just as text boxes do.
                    GetDeEncryptedValue(setting.Tag, ref value);
                    label.Text = value;
                }
                else if (control is IF_ObjectSettingsChecked)
                {
                    IF_ObjectSettingsChecked item = (IF_ObjectSettingsChecked)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(control.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    // Same exact-'True' rule as for check boxes.
                    if (setting.Value.Equals("True"))
                        item.Checked = true;
                    else
                        item.Checked = false;
                }
                else if (control is IF_ObjectSettingsSelected)
                {
                    IF_ObjectSettingsSelected item = (IF_ObjectSettingsSelected)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(control.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    if (setting.Value.Equals("True"))
                        item.Selected = true;
                    else
                        item.Selected = false;
                }
                else if (control is IF_ObjectSettingsText)
                {
                    IF_ObjectSettingsText item = (IF_ObjectSettingsText)(object)control;
                    var settings = lstSettings.Where(x => x.Name.Equals(control.Name) && x.Parent.Equals(parent));
                    if (settings.Count() == 0)
                        continue;
                    var setting = settings.First();
                    string value = setting.Value;
                    GetDeEncryptedValue(setting.Tag, ref value);
                    item.Text = value;
                }
                // Recurses into every control reached here, with its Name as the parent key.
                SetSettings(control.Name, control.Controls);
            }
        }

        /// <summary>
        /// Reverse of SettingsToTags: for each public property, every entry whose Tag names it is
        /// parsed and assigned. List-typed properties take either one element, through 'Prop[i]' or
        /// 'Prop[i].Member', or, for a tag with no index, the whole list deserialized from XML.
        /// Everything else goes to SetPropertySettings. When several entries target the same value
        /// they are applied in list order, so later ones win.
        /// </summary>
        private void TagsToSettings<T>(T settings)
        {
            Type l_settings_type = typeof(T);
            if (settings != null)
                l_settings_type = settings.GetType();

            PropertyInfo[] props = l_settings_type.GetProperties();
            foreach (PropertyInfo prop in props)
            {
                var Values = lstSettings.Where(x => x.Tag.Equals(prop.Name) 
                                                    || x.Tag.Equals("@" + prop.Name)
                                                    || x.Tag.StartsWith(prop.Name + ".")
                                                    || x.Tag.StartsWith(prop.Name + "["));
                foreach (var Value in Values)
                {

                    // List detection is by a type name containing 'List', which covers List<T>,
                    // named 'List`1'.
                    if (prop.PropertyType.Name.IndexOf("List") >= 0)
                    {
                        bool lOk = false;
                        string lTagName = Value.Tag;
                        string lTagPrefix = prop.Name + "[";
                        // The existing list instance is updated in place, so an indexed tag needs
                        // the list to exist already. An index at or past Count is ignored.
                        System.Collections.IList lList = prop.GetValue(settings, null) as System.Collections.IList;
                        if (lTagName.StartsWith(lTagPrefix))
                        {
                            string lListRemTagName = lTagName.Remove(0, lTagPrefix.Length);
                            int lListlength = lListRemTagName.IndexOf("]");
                            int iLstIndex = -1;
                            // For tag 'Ports[1]' the remainder '1]' gives index 1 and an empty
                            // newTag; for 'Hosts[0].Name' it gives index 0 and newTag 'Name'.
                            if (int.TryParse(lListRemTagName.Substring(0, lListlength), out iLstIndex))
                            {
                                if (iLstIndex < lList.Count)
                                {
                                    string newTag = lListRemTagName.Substring(lListlength + 1);
                                    if (newTag.StartsWith("."))
                                        newTag = newTag.Substring(1);
                                    if (String.IsNullOrEmpty(newTag))
                                    {
                                        try
                                        {
                                            // The stored string is converted to the list's element
                                            // type, e.g. '8080' to int for List<int>. A conversion
                                            // failure leaves the element as it was.
                                            lList[iLstIndex] = Convert.ChangeType(Value.Value, prop.PropertyType.GenericTypeArguments[0].UnderlyingSystemType);
                                            prop.SetValue(settings, lList, null);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                    else
                                    {
                                        object lItemObject = lList[iLstIndex];
                                        var Props = lItemObject.GetType().GetProperties();
                                        // The member is the first property whose name is a
                                        // case-insensitive prefix of the remaining tag, so with
                                        // properties 'Name' and 'NameShort' the order returned by
                                        // GetProperties decides. First() throws if no property
                                        // matches.
                                        var filtered = Props.Where(x => newTag.ToUpper().StartsWith(x.Name.ToUpper()));
                                        var first = filtered.First();
                                        SetPropertySettings(lItemObject, newTag, Value.Value, first);
                                    }
                                }
                                // Set once the index parses, even when it is out of range, so such
                                // a tag is neither applied to an element nor treated as whole-list
                                // XML.
                                lOk = true;
                            }
                        }
                        // A tag such as plain 'Hosts' lands here: the entry's Value is
                        // deserialized as the complete list and replaces the property value.
                        if (!lOk)
                        {
                            StringReader stringReader = new StringReader(Value.Value);
                            XmlSerializer xmlFormat = new XmlSerializer(prop.PropertyType);
                            var foos = xmlFormat.Deserialize(stringReader);
                            prop.SetValue(settings, foos);
                        }
                    }
                    else
                    {
                        // Scalar, enum and nested-object properties; the full tag, including any
                        // '@' or dotted path, is handed over.
                        SetPropertySettings(settings, Value.Tag, Value.Value, prop);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns Value to Prop on Settings, walking a dotted tag one level per call. For
        /// 'Server.Port' it reads Server, finds its property Port case-insensitively and recurses
        /// with 'Port' on the Server object. When the first segment is indexed, as in
        /// 'Servers[1].Port', and the container lacks the member, the element is first fetched
        /// through the container's 'Item' indexer. Undotted tags end the walk: lists are set by
        /// index or from XML, enums by name, other types by Convert.ChangeType from the decrypted
        /// string. Conversion failures are swallowed and the property keeps its value.
        /// </summary>
        internal void SetPropertySettings<T>(T Settings,string TagName, object Value,PropertyInfo Prop)
        {
            if (TagName.Contains("."))
            {            
                string[] TagNames = TagName.Split(new char[]{'.'});
                if (TagNames.Length >= 2)
                {
                    object newSettings = Prop.GetValue(Settings,null);
                    var newProps = newSettings.GetType().GetProperties();
                    // Splitting on brackets and commas makes 'Ports[2]' yield 'Ports' as the
                    // member name.
                    string[] items = TagNames[1].Split(new char[]{'[',',',']'});
                    var filteredProps = newProps.Where(x => x.Name.ToUpper() == items[0].ToUpper());
                    if (filteredProps.Count() > 0)
                    {
                        // The first segment is dropped, so 'Server.Port.Value' continues as
                        // 'Port.Value'.
                        string newTagNames = string.Join(".", TagNames, 1, TagNames.Length - 1);
                        var firstProp = filteredProps.First();
                        Type newGenSettingsType = newSettings.GetType();
                        // The recursion goes through reflection so that T becomes the nested
                        // object's runtime type. The method is found by name among non-public
                        // instance methods, so GetMethod would throw an ambiguity error if a
                        // second method named SetPropertySettings were added.
                        var Method = this.GetType().GetMethod("SetPropertySettings", BindingFlags.NonPublic | BindingFlags.Instance);
                        var generic = Method.MakeGenericMethod(new Type[] { newGenSettingsType });
                        generic.Invoke(this, new object[] { newSettings, newTagNames, Value, firstProp });
                    }
                    else
                    {
                        // Reached when the second segment is not a member of the property's value,
                        // typically because that value is a collection. For 'Servers[1].Port',
                        // items2 is 'Servers', '1', '', and the element is read through the 'Item'
                        // indexer with index 1.
                        string[] items2 = TagNames[0].Split(new char[] { '[', ',', ']' });
                        if (items2.Length > 1)
                        {
                            var newItem = newSettings.GetType().GetProperties().Where(x => x.Name == "Item");
                            if (newItem.Any())
                            {
                                int newIndex = 0;
                                if (int.TryParse(items2[1], out newIndex))
                                {
                                    // Port is then looked up on the element and assigned with the
                                    // remaining tag 'Port'.
                                    newSettings = newItem.First().GetValue(newSettings, new object[] {  newIndex });
                                    newProps = newSettings.GetType().GetProperties();
                                    filteredProps = newProps.Where(x => x.Name.ToUpper() == items[0].ToUpper());
                                    if (filteredProps.Any())
                                    {
                                        var prop = filteredProps.First();
                                        string newTagNames = string.Join(".", TagNames, 1, TagNames.Length - 1);
                                        Type newGenSettingsType = newSettings.GetType();
                                        var Method = this.GetType().GetMethod("SetPropertySettings", BindingFlags.NonPublic | BindingFlags.Instance);
                                        var generic = Method.MakeGenericMethod(new Type[] { newGenSettingsType });
                                        generic.Invoke(this, new object[] { newSettings, newTagNames, Value, prop });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                object Obj = null;
                // Final segment on a list-typed property: the same index parsing as in
                // TagsToSettings, falling back to deserializing the whole list from Value, which
                // must then be a string.
                if (Prop.PropertyType.Name.IndexOf("List") >= 0)
                {
                    bool lOk = false;
                    System.Collections.IList lList = Prop.GetValue(Settings, null) as System.Collections.IList;
                    string lTagName = TagName;
                    string lTagPrefix = Prop.Name + "[";
                    if (lTagName.StartsWith(lTagPrefix))
                    {
                        string lListRemTagName = lTagName.Remove(0, lTagPrefix.Length);
                        int lListlength = lListRemTagName.IndexOf("]");
                        int iLstIndex = -1;
                        if (int.TryParse(lListRemTagName.Substring(0, lListlength), out iLstIndex))
                        {
                            if (iLstIndex < lList.Count)
                            {
                                string newTag = lListRemTagName.Substring(lListlength + 1);
                                if (newTag.StartsWith("."))
                                    newTag = newTag.Substring(1);
                                if (String.IsNullOrEmpty(newTag))
                                {
                                    lList[iLstIndex] = Convert.ChangeType(Value, Prop.PropertyType.GenericTypeArguments[0].UnderlyingSystemType);
                                    Prop.SetValue(Settings, lList, null);
                                }
                                else
                                {
                                    object lItemObject = lList[iLstIndex];
                                    var Props = lItemObject.GetType().GetProperties();
                                    var filtered = Props.Where(x => newTag.ToUpper().StartsWith(x.Name.ToUpper()));
                                    var first = filtered.First();
                                    SetPropertySettings(lItemObject, newTag, Value, first);
                                }
                            }
                            lOk = true;
                        }
                    }
                    if (!lOk)
                    {
                        StringReader stringReader = new StringReader((string)Value);
                        XmlSerializer xmlFormat = new XmlSerializer(Prop.PropertyType);
                        var foos = xmlFormat.Deserialize(stringReader);
                        Obj = foos;
                    }
                    else
                        Obj = lList;
                }
                else if (Prop.PropertyType.IsEnum)
                {
                    try
                    {
                        // Enum values are parsed by member name, case-sensitively. An unknown name
                        // leaves Obj null, and the failure of the assignment below is caught,
                        // leaving the property unchanged.
                        Obj = Enum.Parse(Prop.PropertyType,(string)Value);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Plain values are decrypted when the tag carries '@', so '@Password' restores
                    // the text encrypted by GetPropertyValue or by the control readers.
                    string value = (string)Value;
                    GetDeEncryptedValue(TagName, ref value);
                    Obj = value;
                }
                try
                {
                    // ChangeType turns the string into the property type using the current
                    // culture, e.g. '3.5' into a double. On any exception the property keeps its
                    // old value.
                    Prop.SetValue(Settings, Convert.ChangeType(Obj, Prop.PropertyType), null);
                }
                catch (Exception)
                {

                }
            }
        }
        /// <summary>
        /// Returns the first element; Enumerable.First throws InvalidOperationException on an empty
        /// list.
        /// </summary>
        private T GetListItem<T>(List<T> list)
        {
            return list.First();
        }
        
        /// <summary>
        /// Turns a property value into the string stored in an entry, following the tag as
        /// SetPropertySettings does on the way back. Null gives an empty string. A list gives one
        /// indexed element's ToString() or the whole list as XML. A dotted tag descends member by
        /// member and yields 'Error!' when the path cannot be resolved. Other values are encrypted
        /// for '@' tags or formatted with ToString(), with doubles limited to two decimals.
        /// </summary>
        private string GetPropertyValue(string TagName, object Value)
        {
            string result;
            if (Value == null) result= "";
            else
            {
                var ValueType = Value.GetType();
                if (ValueType.Name.Contains("List"))
                {
                    System.Collections.IList lList = Value as System.Collections.IList;
                    // For 'Values[2]' the text after '[' is '2]', so the index is 2. An index at
                    // or past Count, or a tag without '[', serializes the whole list instead.
                    int iFound = TagName.IndexOf("[");
                    if (iFound >= 0)
                    {
                        string lTmpTag = TagName.Remove(0, iFound + 1);
                        iFound = lTmpTag.IndexOf("]");
                        int iLstIndex = -1;
                        if (int.TryParse(lTmpTag.Substring(0, iFound), out iLstIndex))
                            if (iLstIndex < lList.Count)
                            {
                                object lInterObject = lList[iLstIndex];
                                return lInterObject.ToString();
                            }
                    }
                    StringWriter textWriter = new StringWriter();
                    XmlSerializer xmlFormat = new XmlSerializer(ValueType);
                    xmlFormat.Serialize(textWriter, Value);
                    result = textWriter.ToString();
                }
                else if (TagName.Contains("."))
                {
                    // For 'Hosts[0].Name' on an element, TagNames is 'Hosts[0]' and 'Name'. Only
                    // the second segment is matched against the value's properties; the first
                    // names the level the caller has already resolved.
                    string[] TagNames = TagName.Split(new char[] { '.' });
                    if (TagNames.Length >= 2)
                    {
                        var newProps = ValueType.GetProperties();
                        string[] items = TagNames[1].Split(new char[] { '[', ',', ']' });
                        var filteredProps = newProps.Where(x => x.Name.ToUpper() == items[0].ToUpper());
                        if (filteredProps.Count() > 0)
                        {
                            string newTagName = string.Join(".", TagNames, 1, TagNames.Length - 1);
                            object newSettings;
                            // A plain member such as 'Name' is read directly, and the walk
                            // continues on its value with the remaining tag.
                            if (items.Length == 1)
                            {
                                newSettings = filteredProps.First().GetValue(Value, null);
                                return GetPropertyValue(newTagName, newSettings);
                            }
                            int newIndex = 0;
                            // An index that does not parse, as in 'Ports[x]', ends the walk with
                            // the marker 'Error!'.
                            if (!int.TryParse(items[1], out newIndex))
                            {
                                return "Error!";
                            }
                            // First tries the member as an indexed property. For an ordinary
                            // property GetValue rejects the index argument, and that exception is
                            // swallowed.
                            try {
                                newSettings = filteredProps.First().GetValue(Value, new object[] { newIndex });
                                return GetPropertyValue(newTagName, newSettings);
                            }
                            catch (Exception)
                            {
                                
                            }
                            
                            // Otherwise the member's value is indexed through its 'Item' indexer:
                            // 'Config.Ports[2]' reads Config.Ports, then element 2, and continues
                            // with tag 'Ports[2]' on that element.
                            newSettings = filteredProps.First().GetValue(Value, null);
                            var newItem = newSettings.GetType().GetProperties().Where(x => x.Name == "Item");
                            if (newItem.Any())
                            {
                                newSettings = newItem.First().GetValue(newSettings, new object[] { newIndex });
                                return GetPropertyValue(newTagName, newSettings);
                            }
                        }
                    }
                    // Reached when the member is not found or no indexer applies; 'Error!' is then
                    // stored as the entry's value.
                    result= "Error!";
                }
                else
                {
                    // GetEncryptedValue changes only local copies here. For '@' tags the
                    // ciphertext becomes the result; otherwise the plain text does.
                    string value = Value.ToString();
                    if (!GetEncryptedValue(ref TagName, ref value))
                    {
                        // Doubles are formatted with '0.##' in the current culture: 3.14159
                        // becomes '3.14' and 2.0 becomes '2'. Other types use ToString()
                        // unchanged.
                        if (Value.GetType().Name == "Double")
                            result = ((double)Value).ToString("0.##");
                        else
                            result = Value.ToString();
                    }
                    else
                    {
                        result = value;
                    }
                    
                }
            }
            return result;
                
        }
#endregion
    }
}
