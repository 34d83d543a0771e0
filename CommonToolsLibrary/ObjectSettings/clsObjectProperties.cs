/*
 * Serializable record of four public strings with no methods; callers set and read the fields
 * directly.
 */
using System;

namespace CommonToolsLibrary.ObjectSettings {
    [Serializable]
    public class clsObjectProperties {
        public string   Parent;
        public string   Name;
        public string   Value;
        public string   Tag;
    }
}
