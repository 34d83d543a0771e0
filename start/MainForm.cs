/*
 * Builds a window around one PD3Control and keeps the shown controls in step with it. Shown
 * connects on the UI thread. Connect raises OnCommunicationReinitialisation there, and that
 * handler rebuilds the machine page and the updates list before the timer starts. Every Tick runs
 * each entry of updates. Open loads a drawing or G-code, and Start exports a drawing if needed and
 * hands the files to StartCycle. Closing stops the timer before disconnecting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ControllerComm;
using DXFConversion;
using DXFConversion.UserControls;
using DXFConversion.UserControls.Classes;
using Keyboard;
using PD3Control.UserControls.WinForms;
using RENLAVIA.Communication;

namespace Robotics.Start
{
    /// <summary>
    /// The main window: creates PD3Control, connects it to the PLC and, once the PLC has answered,
    /// shows one control per IO byte, analog channel and axis of that machine. A second page holds
    /// the drawing with its zoom, toolbox and figure list.
    /// </summary>
    public class MainForm : Form
    {
        private PD3Control.PD3Control pd3;
        /// <summary>
        /// Null when nothing is loaded or the last load failed; Start exports only a non-null
        /// drawing.
        /// </summary>
        private DXFdata dxfData = null;
        private string fileName = "";
        /// <summary>
        /// Non-empty only when the opened file was not a .dxf; Start then passes it on as it is.
        /// </summary>
        private string gCodeFile = "";
        // the status line before the first axis error, and the axis error it shows
        private string statusBeforeAxisError = "", axisStatus = null;
        /// <summary>
        /// The Update of every shown machine control, called by the UI timer.
        /// </summary>
        private List<Action> updates = new List<Action>();

        private Panel Pnl_Top;
        private Button Cmd_Open;
        private Button Cmd_Start;
        private Label Lbl_File;
        private Label Lbl_Status;
        private TabControl Tab_Pages;
        private FlowLayoutPanel Pnl_Machine;
        private Viewer_GCode Viewer;
        private Panel Pnl_Tools;
        private DrawWindow Draw;
        private DrawWindowZoom DrawZoom;
        private DrawWindowToolBox ToolBox;
        private DrawWindowToolBoxProperties ToolBoxProperties;
        private DrawWindowList DrawList;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and the update actions may touch
        /// controls directly.
        /// </summary>
        private Timer Tmr_Update;

        public MainForm(string ipAddress, int port)
        {
            InitializeComponent();

            pd3 = new PD3Control.PD3Control();
            pd3.IPAddress = ipAddress;
            pd3.Port = port;
            pd3.OnError += Pd3_OnError;
            pd3.OnCommunicationReinitialisation += Pd3_OnCommunicationReinitialisation;
            Viewer.ConnectTo(pd3);
            // Viewer is not in Pnl_Machine, so its update is added here and added again whenever
            // the machine page is rebuilt.
            updates.Add(Viewer.Update);

            ToolBox.ToolBoxProperties = ToolBoxProperties;
            ToolBoxProperties.ToolboxEntities = new ToolBoxEntities(Draw);
            DrawZoom.DrawWindow = Draw;
            DrawList.DrawWindow = Draw;
        }

        /// <summary>
        /// Docking is laid out from the last added control to the first. Lbl_Status takes the
        /// bottom first, Pnl_Top the top, and Tab_Pages fills the rest. On the drawing page
        /// DrawList takes the far right, DrawZoom sits left of it, Pnl_Tools takes the left and
        /// Draw fills the middle.
        /// </summary>
        private void InitializeComponent()
        {
            this.Pnl_Top = new Panel();
            this.Cmd_Open = new Button();
            this.Cmd_Start = new Button();
            this.Lbl_File = new Label();
            this.Lbl_Status = new Label();
            this.Tab_Pages = new TabControl();
            this.Pnl_Machine = new FlowLayoutPanel();
            this.Viewer = new Viewer_GCode();
            this.Pnl_Tools = new Panel();
            this.Draw = new DrawWindow();
            this.DrawZoom = new DrawWindowZoom();
            this.ToolBox = new DrawWindowToolBox();
            this.ToolBoxProperties = new DrawWindowToolBoxProperties();
            this.DrawList = new DrawWindowList();
            this.Tmr_Update = new Timer();
            TabPage machinePage = new TabPage("Machine");
            TabPage drawingPage = new TabPage("Drawing");
            this.SuspendLayout();
            // 
            // Pnl_Top: Open, Start and the chosen file
            // 
            this.Cmd_Open.Text = "Open";
            this.Cmd_Open.SetBounds(6, 6, 90, 30);
            this.Cmd_Open.Click += new EventHandler(this.Cmd_Open_Click);
            this.Cmd_Start.Text = "Start";
            this.Cmd_Start.SetBounds(102, 6, 90, 30);
            this.Cmd_Start.Click += new EventHandler(this.Cmd_Start_Click);
            this.Lbl_File.SetBounds(200, 6, 800, 30);
            this.Lbl_File.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Pnl_Top.Dock = DockStyle.Top;
            this.Pnl_Top.Height = 42;
            this.Pnl_Top.Controls.AddRange(new Control[] { this.Cmd_Open, this.Cmd_Start, this.Lbl_File });
            // 
            // Lbl_Status: the status line
            // 
            this.Lbl_Status.Dock = DockStyle.Bottom;
            this.Lbl_Status.Height = 26;
            this.Lbl_Status.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Lbl_Status.Text = "Not connected";
            // 
            // machine page: the IO, analog and axis controls flow left of the G-code viewer
            // 
            this.Pnl_Machine.Dock = DockStyle.Fill;
            this.Pnl_Machine.AutoScroll = true;
            this.Viewer.Dock = DockStyle.Right;
            this.Viewer.Width = 250;
            machinePage.Controls.Add(this.Pnl_Machine);
            machinePage.Controls.Add(this.Viewer);
            // 
            // drawing page: toolbox and its properties left, figure list and zoom right
            // 
            this.ToolBox.Dock = DockStyle.Top;
            this.ToolBox.Height = 130;
            this.ToolBoxProperties.Dock = DockStyle.Fill;
            this.Pnl_Tools.Dock = DockStyle.Left;
            this.Pnl_Tools.Width = 260;
            this.Pnl_Tools.Controls.Add(this.ToolBoxProperties);
            this.Pnl_Tools.Controls.Add(this.ToolBox);
            this.Draw.Dock = DockStyle.Fill;
            this.DrawZoom.Dock = DockStyle.Right;
            this.DrawZoom.Width = 48;
            this.DrawList.Dock = DockStyle.Right;
            this.DrawList.Width = 300;
            drawingPage.Controls.Add(this.Draw);
            drawingPage.Controls.Add(this.DrawZoom);
            drawingPage.Controls.Add(this.DrawList);
            drawingPage.Controls.Add(this.Pnl_Tools);
            // 
            // Tab_Pages
            // 
            this.Tab_Pages.Dock = DockStyle.Fill;
            this.Tab_Pages.TabPages.Add(machinePage);
            this.Tab_Pages.TabPages.Add(drawingPage);
            // 
            // Tmr_Update
            // 
            this.Tmr_Update.Interval = 200;
            this.Tmr_Update.Tick += new EventHandler(this.Tmr_Update_Tick);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1260, 960);
            this.Controls.Add(this.Tab_Pages);
            this.Controls.Add(this.Pnl_Top);
            this.Controls.Add(this.Lbl_Status);
            this.Text = "Robotics";
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Refresh paints the text now, because Connect blocks the UI thread until the PLC
            // answers or fails.
            Lbl_Status.Text = string.Format("Connecting to {0}:{1} ...", pd3.IPAddress, pd3.Port);
            Lbl_Status.Refresh();
            pd3.Connect();
            // Started even after a failed connect; updates then holds only the viewer's update.
            Tmr_Update.Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first so that no later Tick drives controls against the lists that
            // Disconnect empties.
            Tmr_Update.Stop();
            pd3.Disconnect();
        }

        /// <summary>
        /// The cyclic update of PD3Control raises its errors on its own thread.
        /// </summary>
        private void Pd3_OnError(string ErrorText)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait for the UI thread. Disconnect joins the cycle thread
                // on the UI thread, and a blocking Invoke from that thread would wait on it
                // forever.
                BeginInvoke(new Action<string>(Pd3_OnError), ErrorText);
                return;
            }
            Lbl_Status.Text = ErrorText;
        }

        private void Manual_OnError(string Name, string errorTxt)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(Manual_OnError), Name, errorTxt);
                return;
            }
            // the axis controls clear their error with an empty text: the line then shows again
            // what it showed before, unless another message has replaced the axis error
            if (errorTxt != "")
            {
                // Example: with the line at "Connected to …", axis 1 reports "Overcurrent". The
                // line is kept, and "Axis 1: Overcurrent" is shown and remembered. A second axis
                // error finds its own text on the line, so the kept line stays. An empty text then
                // restores "Connected to …".
                if (Lbl_Status.Text != axisStatus)
                    statusBeforeAxisError = Lbl_Status.Text;
                axisStatus = Lbl_Status.Text = Name + ": " + errorTxt;
            }
            else if (Lbl_Status.Text == axisStatus)
                Lbl_Status.Text = statusBeforeAxisError;
        }

        /// <summary>
        /// Lays the machine page out for the PLC that answered: newCommunication is its data map.
        /// </summary>
        private void Pd3_OnCommunicationReinitialisation(class_ControllerCommunication newCommunication)
        {
            // The same object that Connect used as its data map, so it implements both types.
            ITF_PD3 plc = (ITF_PD3)newCommunication;
            ITF_RENLAVIA_ST_IO_Info names = plc.IONames;

            // Disposing a control removes it from Controls, so index 0 is always the next
            // remaining one.
            while (Pnl_Machine.Controls.Count > 0)
                Pnl_Machine.Controls[0].Dispose();
            updates.Clear();
            updates.Add(Viewer.Update);

            // The control added last; the flow break set on it starts each analog control on a new
            // row.
            Control last = null;
            for (int i = 1; i <= pd3.DigitalInputs.Count; i++)
                last = AddIO(false, i, names.DigitalInputs[i]);
            for (int i = 1; i <= pd3.DigitalOutputs.Count; i++)
                last = AddIO(true, i, names.DigitalOutputs[i]);
            for (int i = 1; i <= pd3.Motor.Count; i++)
            {
                UC_Manual manual = new UC_Manual();
                manual.AxisNr = i;
                manual.AxisName = plc.PCConfig.Init[i].Name;
                manual.OnError = Manual_OnError;
                manual.ConnectTo(pd3);
                last = Add(manual, manual.Update);
            }
            for (int i = 1; i <= pd3.AnalogInput.Count; i++)
            {
                Pnl_Machine.SetFlowBreak(last, true);
                UC_AI ai = new UC_AI();
                ai.AiNr = i;
                ai.Title = names.AnalogInputs[i].Title;
                ai.ConnectTo(pd3);
                last = Add(ai, ai.Update);
            }
            for (int i = 1; i <= pd3.AnalogOutput.Count; i++)
            {
                Pnl_Machine.SetFlowBreak(last, true);
                UC_AO ao = new UC_AO();
                ao.AoNr = i;
                ao.Title = names.AnalogOutputs[i].Title;
                ao.ConnectTo(pd3);
                last = Add(ao, ao.Update);
            }
            Lbl_Status.Text = string.Format("Connected to {0}:{1}", pd3.IPAddress, pd3.Port);
        }

        private Control AddIO(bool outputs, int nr, ITF_RENLAVIA_ST_IO_DigitalInfo info)
        {
            UC_IO io = new UC_IO();
            // Outputs first: switching the mode overwrites the IO texts
            io.Outputs = outputs;
            io.IoNr = nr;
            io.Title = info.Title;
            io.iotexts.Text1 = info.Texts[1];
            io.iotexts.Text2 = info.Texts[2];
            io.iotexts.Text3 = info.Texts[3];
            io.iotexts.Text4 = info.Texts[4];
            io.iotexts.Text5 = info.Texts[5];
            io.iotexts.Text6 = info.Texts[6];
            io.iotexts.Text7 = info.Texts[7];
            io.iotexts.Text8 = info.Texts[8];
            io.ConnectTo(pd3);
            return Add(io, io.Update);
        }

        /// <summary>
        /// Returns the control so the callers can keep track of the last one.
        /// </summary>
        private Control Add(Control control, Action update)
        {
            Pnl_Machine.Controls.Add(control);
            updates.Add(update);
            return control;
        }

        /// <summary>
        /// Runs every 200 ms, while the cycle thread exchanges data every 50 ms, so the controls
        /// show the latest exchange.
        /// </summary>
        private void Tmr_Update_Tick(object sender, EventArgs e)
        {
            foreach (Action update in updates)
                update();
        }

        /// <summary>
        /// A .dxf goes to the drawing; any other file is taken as G-code: to the drawing and to the
        /// G-code viewer.
        /// </summary>
        private void Cmd_Open_Click(object sender, EventArgs e)
        {
            OpenFileDlg dlg = new OpenFileDlg(this);
            dlg.Title = "Open a drawing or G-code";
            dlg.Filter = "DXF drawing|*.dxf|G-code|*.nc|All files|*.*";
            if (fileName != "")
                dlg.InitialDirectory = Path.GetDirectoryName(fileName);
            // FileName is read before Dispose, and the result is checked only afterwards.
            DialogResult result = dlg.ShowDialog();
            string file = dlg.FileName;
            dlg.Dispose();
            if (result != DialogResult.OK)
                return;

            fileName = file;
            Lbl_File.Text = fileName;
            dxfData = new DXFdata();
            // Cleared so that G-code from an earlier open is not started with a new drawing.
            gCodeFile = "";
            bool loaded;
            // ToLower makes the test case-blind: "PLATE.DXF" gives ".dxf".
            if (Path.GetExtension(fileName).ToLower() == ".dxf")
                loaded = dxfData.Load(fileName);
            else
            {
                loaded = dxfData.LoadGCode(fileName);
                gCodeFile = fileName;
                Viewer.SetGCodeFile(gCodeFile);
            }
            Draw.FromDXFData(dxfData);
            Draw.RefreshDrawing();
            DrawList.RefreshList();
            if (!loaded)
                dxfData = null;
            // Licensed asks the dongle only on its first use; later opens reuse that answer.
            string licence = License.Licensed ? "" : " (no DXFConversion licence)";
            Lbl_Status.Text = loaded ? string.Format("{0}: {1} figures{2}", Path.GetFileName(fileName), Draw.FigureInformation.Count, licence)
                                     : string.Format("{0} not loaded{1}", Path.GetFileName(fileName), licence);
        }

        /// <summary>
        /// A G-code file is started as it is; a loaded drawing is first written as the export file
        /// (beside the drawing, extension .txt) and that file is started.
        /// </summary>
        private void Cmd_Start_Click(object sender, EventArgs e)
        {
            string exportFile = "";
            if (gCodeFile == "" && dxfData != null)
            {
                // The export file sits beside the drawing: "plate.dxf" gives "plate.txt".
                exportFile = Path.ChangeExtension(fileName, ".txt");
                dxfData.ExportFile(exportFile);
            }
            if (exportFile == "" && gCodeFile == "")
            {
                Lbl_Status.Text = fileName == "" ? "Nothing to start: open a drawing or G-code first"
                                                 : "Nothing to start: " + Path.GetFileName(fileName) + " is not loaded";
                return;
            }
            Lbl_Status.Text = "Cycle started: " + Path.GetFileName(gCodeFile == "" ? exportFile : gCodeFile);
            // If the PLC is not connected, StartCycle reports through OnError and replaces this
            // status text.
            pd3.StartCycle(exportFile, gCodeFile);
        }
    }
}
