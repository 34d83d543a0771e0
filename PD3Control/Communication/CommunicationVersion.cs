/*
 * Maps a protocol version to a new controller communication object and back. GetVersion works by
 * concrete type, so an object made for LastVersion reports V3_0_0, and any other object, null
 * included, reports Unknown.
 */
using RENLAVIA.Communication;
using RENLAVIA.PD3Ctrl_V2;
using RENLAVIA.PD3Ctrl_V3;

namespace PD3Control.Communication
{
    public static class CommunicationVersion
    {
        public enum ET_Version { LastVersion, V2_0_0, V3_0_0, Unknown }

        public static ITF_PD3 GetPLCCommunicationObject(ET_Version communicationVersion)
        {
            switch (communicationVersion)
            {
                case ET_Version.V2_0_0: return new RENLAVIA.PD3Ctrl_V2.PD3();
                case ET_Version.V3_0_0: return new RENLAVIA.PD3Ctrl_V3.PD3();
                // The default label shares this body, so Unknown and any undefined enum value also
                // give a V3 object; only V2_0_0 gives V2.
                default:
                case ET_Version.LastVersion : return new RENLAVIA.PD3Ctrl_V3.PD3();
            }
        }

        public static ET_Version GetVersion(this ITF_PD3 pd3)
        {
            if (pd3 is RENLAVIA.PD3Ctrl_V2.PD3) return ET_Version.V2_0_0;
            if (pd3 is RENLAVIA.PD3Ctrl_V3.PD3) return ET_Version.V3_0_0;
            return ET_Version.Unknown;
        }
    }
}
