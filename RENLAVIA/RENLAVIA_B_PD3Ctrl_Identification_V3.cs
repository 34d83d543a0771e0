/*
 * Declares, in the PD3Ctrl_Identification_V3 namespace, the contract for an identification record.
 * ITF_PD3_Ident exposes one ITF_RENLAVIA_ST_Identification, which bundles a version block, an
 * array of 32-bit address words, a validation code, 16-bit counts and lengths, and project text.
 * Every member is a read-write property, so implementers decide how values are stored and what a
 * set does. The address array builds on this namespace's own RENLAVIA_IArray, not the one in
 * RENLAVIA.Communication.
 */
using System;

namespace RENLAVIA
{
    namespace PD3Ctrl_Identification_V3
    {
        /// <summary>
        /// This is the entry point, with a single Identification property; because it has a setter,
        /// the whole record object can be swapped at once.
        /// </summary>
        public interface ITF_PD3_Ident
        {
            ITF_RENLAVIA_ST_Identification Identification
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Here RENLAVIA_IArray resolves to the interface in RENLAVIA.PD3Ctrl_Identification_V3, so
        /// Min, Max, Count, Dimensions and Size come from that type.
        /// </summary>
        public interface ITF_RENLAVIA_ARRAY_OF_DWORD : RENLAVIA_IArray
        {
            /// <summary>
            /// The indexer reads and writes one UInt32 element through a single int index. An
            /// interface cannot check bounds, so any range limit comes from the implementer.
            /// </summary>
            UInt32 this[int Index1] { get; set; }
        }

        /// <summary>
        /// Numeric members use fixed-width types, so out-of-range values cannot be assigned without
        /// an explicit cast. For example, 70000 does not fit a UInt16 count.
        /// </summary>
        public interface ITF_RENLAVIA_ST_Identification
        {
            ITF_RENLAVIA_ST_Version stVersion // Version Info
            {
                get;
                set;
            }

            ITF_RENLAVIA_ARRAY_OF_DWORD dwAddress // Variables Address Array
            {
                get;
                set;
            }

            UInt32 dwValidationCode // Validation Code
            {
                get;
                set;
            }

            UInt16 uiMaxNrOfAxes // Number of Axes
            {
                get;
                set;
            }

            UInt16 uiMaxNrOfDigitalInputs // Number of Digital Inputs
            {
                get;
                set;
            }

            UInt16 uiMaxNrOfDigitalOutputs // Number of Digital Outputs
            {
                get;
                set;
            }

            UInt16 uiMaxNrOfAnalogInputs // Number of Analog Inputs
            {
                get;
                set;
            }

            UInt16 uiMaxNrOfAnalogOutputs // Number of Analog Outputs
            {
                get;
                set;
            }

            UInt16 uiMaxNumberOfInterfaceW // WORD_INTERFACE
            {
                get;
                set;
            }

            UInt16 uiMaxNumberOfInterfaceR // BOOL_INTERFACE W
            {
                get;
                set;
            }

            UInt16 uiMaxNumberOfInterfaceS // BOOL_INTERFACE R
            {
                get;
                set;
            }

            UInt16 uiDummy // Padding
            {
                get;
                set;
            }

            /// <summary>
            /// The project strings declare no length here. The UInt16 length members further down
            /// are separate values, and nothing in this interface ties them to these strings.
            /// </summary>
            String ProjectName // Project information
            {
                get;
                set;
            }

            String ProjectTitle // Project information
            {
                get;
                set;
            }

            String ProjectDate // Project information
            {
                get;
                set;
            }

            String ProjectVersion // Project information
            {
                get;
                set;
            }

            UInt16 uiInterfaceSLength // Variable size
            {
                get;
                set;
            }

            UInt16 uiStatusLength // uiStatus length
            {
                get;
                set;
            }

            UInt16 uiIONameLength // Value for Omron IO Array
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The version parts are signed 16-bit values, so negative numbers can be represented. The
        /// xReleased flag is set on its own and does not depend on them.
        /// </summary>
        public interface ITF_RENLAVIA_ST_Version
        {
            Int16 iMajor
            {
                get;
                set;
            }

            Int16 iMinor
            {
                get;
                set;
            }

            Int16 iPatch // Release
            {
                get;
                set;
            }

            Boolean xReleased // TRUE  = OK to Release
            {
                get;
                set;
            }
        }
    }
}
