/*
 * Checks that the V3 and V2 PD3 data maps are built from the controller's identification block and
 * exchange values with a PlcServer started by Plc.Start. Each fact first reads the identification,
 * picks a map with CommunicationVersion and initialises it. It then connects the map as a
 * class_ControllerCommunication link and compares fields and raw registers after each Update.
 */
using System;
using ControllerComm;
using PD3Control.Communication;
using PlcStandIn;
using RENLAVIA.Communication;
using Xunit;
using PD3_Ident = RENLAVIA.PD3Ctrl_Identification_V3.PD3_Ident;

namespace Robotics.Tests
{
    public class RenlaviaTests
    {
        /// <summary>
        /// Connects a new PD3_Ident to the server, reads it once (Update must succeed) and
        /// disconnects it before the data map gets its own connection.
        /// </summary>
        private static PD3_Ident ReadIdentification(PlcServer server)
        {
            var ident = new PD3_Ident();
            Plc.Connect(ident, server);
            Assert.True(ident.Update());
            ident.Disconnect();
            return ident;
        }

        /// <summary>
        /// Takes the top 16 bits of a float's IEEE 754 pattern: 55.5f is 0x425E0000, giving 0x425E.
        /// The facts compare this with one register of the written value.
        /// </summary>
        private static ushort HighWord(float value)
        {
            return (ushort)(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0) >> 16);
        }

        [Fact]
        public void V3_IdentificationBuildsTheDataMapThatTalksToThePlc()
        {
            using (PlcServer server = Plc.Start(true))
            {
                var id = ReadIdentification(server).Identification;
                Assert.Equal(3, id.stVersion.iMajor);
                Assert.Equal(2, id.uiMaxNrOfAxes);
                Assert.Equal("Two-axis test cell", id.ProjectTitle);

                ITF_PD3 pd3 = CommunicationVersion.GetPLCCommunicationObject(CommunicationVersion.ET_Version.V3_0_0);
                Assert.IsType<RENLAVIA.PD3Ctrl_V3.PD3>(pd3);
                pd3.Initialise(id);
                Assert.True(pd3.Initialised);
                // The V3 map takes its PCComm and PCConfig base addresses from the
                // identification's dwAddress entries, while IONames sits on unit 250.
                Assert.Equal((int)id.dwAddress[1], ((RENLAVIA_IData)pd3.PCComm).BaseAddress.Address);
                Assert.Equal((int)id.dwAddress[2], ((RENLAVIA_IData)pd3.PCConfig).BaseAddress.Address);
                Assert.Equal(250, ((RENLAVIA_IData)pd3.IONames).BaseAddress.UnitID);
                Assert.Equal(263, ((RENLAVIA_IData)pd3.PCComm).Size);

                var link = (class_ControllerCommunication)pd3;
                Plc.Connect(link, server);
                Assert.True(link.Update());
                Assert.Equal(100f, pd3.PCComm.Cmd.rVelOveride);
                Assert.Equal(5, pd3.PCComm.IO.DigitalInputs[1]);
                Assert.Equal("Ready", pd3.PCComm.Stat.sStatus);
                Assert.Equal("X axis", pd3.PCConfig.Init[1].Name);
                Assert.Equal(40f, pd3.PCConfig.Init[2].rManuVel);
                Assert.Equal("Door closed", pd3.IONames.DigitalInputs[1].Texts[2]);
                Assert.Equal(ET_IO_AnalogInfo_Type.Current_0, pd3.IONames.AnalogInputs[2].AnalogType);

                pd3.PCComm.Cmd.rVelOveride = 55.5f;
                pd3.PCComm.IO.DigitalOutputs[2] = 0x81;
                Assert.True(link.Update());
                // Register 299 on unit 255 holds the float's high word. The 0x81 written at index
                // 2 shows as the high byte of register 399, whose low byte 0x01 was not set by
                // this fact.
                Assert.Equal(HighWord(55.5f), server.Get(255, 299));
                Assert.Equal(0x8101, server.Get(255, 399));
                link.Disconnect();
            }
        }

        [Fact]
        public void V2_DataMapTalksToThePlcAndItsModesAreTheLinksModes()
        {
            using (PlcServer server = Plc.Start(true))
            {
                var id = ReadIdentification(server).Identification;
                ITF_PD3 pd3 = CommunicationVersion.GetPLCCommunicationObject(CommunicationVersion.ET_Version.V2_0_0);
                Assert.IsType<RENLAVIA.PD3Ctrl_V2.PD3>(pd3);
                pd3.Initialise(id);
                // The V2 map is expected at base addresses 200 and 500, not checked against
                // dwAddress as in V3.
                Assert.Equal(200, ((RENLAVIA_IData)pd3.PCComm).BaseAddress.Address);
                Assert.Equal(500, ((RENLAVIA_IData)pd3.PCConfig).BaseAddress.Address);

                var comm = (RENLAVIA.PD3Ctrl_V2.RENLAVIA_ST_COMM)pd3.PCComm;
                var names = (RENLAVIA.PD3Ctrl_V2.RENLAVIA_ST_IO_Info)pd3.IONames;
                Assert.Equal(ET_ReadType.Continuous, comm.ReadType);
                Assert.Equal(ET_ReadType.ReadOnce, names.ReadType);
                Assert.Equal(ET_WriteType.None, names.WriteType);

                var link = (class_ControllerCommunication)pd3;
                Plc.Connect(link, server);
                Assert.True(link.Update());
                // IONames is read once: after the first Update its ReadType drops from ReadOnce to
                // None.
                Assert.Equal(ET_ReadType.None, names.ReadType);
                Assert.Equal(100f, pd3.PCComm.Cmd.rVelOveride);

                pd3.PCComm.Cmd.rVelOveride = 55.5f;
                Assert.True(link.Update());
                Assert.Equal(HighWord(55.5f), server.Get(255, 299));

                // Setting the map's WriteType to None shows through the link for its ID. So the 20
                // written next never reaches the server, and register 299 keeps the high word of
                // 55.5.
                comm.WriteType = ET_WriteType.None;
                Assert.Equal(class_ControllerCommunication.enumWriteType.None, link.get_WriteType(((RENLAVIA_IData)comm).BaseAddress.ID));
                pd3.PCComm.Cmd.rVelOveride = 20f;
                Assert.True(link.Update());
                Assert.Equal(HighWord(55.5f), server.Get(255, 299));
                link.Disconnect();
            }
        }
    }
}
