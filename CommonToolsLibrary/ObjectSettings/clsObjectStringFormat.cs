/*
 * Pairs a runtime Type with a format string; it holds no logic and checks neither field.
 */
using System;

namespace CommonToolsLibrary.ObjectSettings {
    public class clsObjectStringFormat {
        public Type     objectType;
        public string   format;
    }
}
