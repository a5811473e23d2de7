/*
 * Detects serial ports and watches the connected board, starts and stops the different sensor
 * acquisitions, prepares the CSV record file and charts, and switches controls between the idle
 * and running states. CheckPort queries WMI for serial ports and hands the matches to
 * Display_PortDetected on the UI thread. Before power is on, Display_PortDetected picks a known
 * board's port, baud rate and name; after power is on, it watches for that port to disappear. The
 * launch methods share BackgroundWorker_GyproAcquisition: each checks IsBusy, runs its init step,
 * writes a command on SerialPort_Arduino, and only then starts the worker. Init_Acquisition_Gypro
 * returns true to abort a classic start; it also opens the shared writer sw, resets buffers and
 * clears the IsFreeAcq, IsDebug and IsSupTime flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Evaluation_Tool.Sources_Files.Class;
using System.Management;
using System.Threading;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        #region Port COM Functions & events
        /// <summary>
        /// Receives entries shaped "PORT - Caption" as built by CheckPort. The outcome depends on
        /// Power and the manual checkbox: off and automatic selects a board, off and manual only
        /// shows "Manual Mode", on and automatic checks that the port is still present, and on and
        /// manual does nothing.
        /// </summary>
        private void Display_PortDetected(List<string> serialportname)
        {
            // Used only as the value OR-ed into iscontain below.
            bool ON = true;
            bool manualmode = cb_EnableSerial.Checked;
            if (!Power)
            {
                if (manualmode == false)
                {
                    // An empty list clears the selected port, so a board that was unplugged before
                    // power-on can't be connected to.
                    if (serialportname.Count == 0)
                    {
                        ConnectedPortCom = "";
                        lbl_Power.Text = "\r\nNo device";
                        return;
                    }
                    // No device until an entry is a known board; the last known board listed wins.
                    ConnectedPortCom = "";
                    lbl_Power.Text = "\r\nNo device";
                    foreach (string names in serialportname)
                    {
                        // The label is greyed for every entry, including entries that match no
                        // known board.
                        lbl_Power.ForeColor = Constants.COLOR_GREY;
                        // The Contains tests run in this order, so a caption matching more than
                        // one name takes the first branch that matches.
                        if (names.Contains("Arduino M0"))
                        {
                            // Each board type sets its own serial speed: EDBG boards get 1843200,
                            // and the Arduino M0, Yun and Leonardo entries get 115200.
                            Baudrate = 115200;
                            // The port name is the text before the first space, e.g. "COM5 -
                            // Arduino M0" gives "COM5".
                            ConnectedPortCom = names.Split(' ')[0];
                            // Skips the dash and the following space: in "COM5 - Arduino M0" the
                            // '-' is at index 5, so position is 7 and DeviceName becomes "Arduino
                            // M0".
                            int position = names.IndexOf('-') + 2;
                            DeviceName = names.Remove(0, position);
                            lbl_Power.Text = DeviceName + "\r\nReady to connect !";
                        }
                        else if (names.Contains("EDBG"))
                        {
                            Baudrate = 1843200;
                            ConnectedPortCom = names.Split(' ')[0];
                            int position = names.IndexOf('-') + 2;
                            DeviceName = names.Remove(0, position);
                            lbl_Power.Text = DeviceName + "\r\nReady to connect !";
                        }
                        else if (names.Contains("Arduino Yun"))
                        {
                            Baudrate = 115200;
                            ConnectedPortCom = names.Split(' ')[0];
                            int position = names.IndexOf('-') + 2;
                            DeviceName = names.Remove(0, position);
                            lbl_Power.Text = DeviceName + "\r\nReady to connect !";
                        }
                        else if (names.Contains("Arduino Leonardo"))
                        {
                            Baudrate = 115200;
                            ConnectedPortCom = names.Split(' ')[0];
                            int position = names.IndexOf('-') + 2;
                            DeviceName = names.Remove(0, position);
                            lbl_Power.Text = DeviceName + "\r\nReady to connect !";
                        }
                    }
                }
                else
                {
                    lbl_Power.ForeColor = Constants.COLOR_GREY;
                    lbl_Power.Text = "\r\nManual Mode";
                    return;
                }
            }
            else if (manualmode == false)
            {
                // Reset on every scan, so the flag only stays true for a scan in which the port is
                // missing.
                ArduinoDisconnected = false;
                bool iscontain = false;
                foreach (string names in serialportname)
                {
                    // Compares only the port part of each entry with the port chosen before
                    // power-on.
                    if (names.Split(' ')[0] == ConnectedPortCom)
                    {
                        // ON is always true, so this latches the flag once any entry's port is the
                        // connected port.
                        iscontain |= ON;
                    }
                }
                // When the port is gone, the flag is set before PowerAction is called, so it is
                // already true during that call; the error alert is shown afterwards.
                if (!iscontain)
                {
                    ArduinoDisconnected = true;
                    PowerAction();
                    FlatErrorAlert("error", "Arduino Disconnected !");
                }
            }
        }

        /// <summary>
        /// The single Object parameter fits a timer or thread-pool callback; StateObj is not read.
        /// The UI update goes through Invoke, which blocks this thread until Display_PortDetected
        /// returns, so the searcher is disposed only after the display has been updated.
        /// </summary>
        private void CheckPort(Object StateObj)
        {
            List<string> tList;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
            {
                // Port names come from the registry-backed list and captions come from WMI. The
                // join keeps only ports that appear in both, and it yields one entry for each
                // match.
                string[] portnames = SerialPort.GetPortNames();
                var ports = searcher.Get().Cast<ManagementBaseObject>().ToList();
                tList = (from n in portnames
                         join p in ports on n equals p["DeviceID"].ToString()
                         select n + " - " + p["Caption"]).ToList();
                // tList is fully built before the delegate runs, so the UI thread never sees a
                // list that is partly filled.
                this.Invoke((MethodInvoker)delegate { Display_PortDetected(tList); });
            }
        }

        /// <summary>
        /// Rebuilds the port list on each click, so ports plugged in since the last click appear;
        /// the first port is preselected when any exist.
        /// </summary>
        private void flatComboBox1_Click(object sender, EventArgs e)
        {
            fcb_SerialPort.Items.Clear();
            foreach (string s in SerialPort.GetPortNames())
            {
                fcb_SerialPort.Items.Add(s);
            }
            if (fcb_SerialPort.Items.Count > 0) fcb_SerialPort.SelectedIndex = 0;
        }
        #endregion
        #region Device Power Control
        /// <summary>
        /// One-shot timer: it turns itself off, then shows the toggle image that matches the
        /// current Power value.
        /// </summary>
        private void Timer4_Tick(object sender, EventArgs e)
        {
            Timer4.Enabled = false;
            if (Power == false) pb_Power.Image = Properties.Resources.toggle_off;
            else pb_Power.Image = Properties.Resources.toggle_on;
        }
        #endregion
        #region Main Window Handler
        private void Label_Arduino_Gypro_Click(object sender, EventArgs e)
        {
            // Only acts while powered and when a UID is known. It copies the UID and shows the
            // board, EVB, sensor series/name and UID in the power label.
            if (Power && !string.IsNullOrEmpty(RunningDevice.Uid))
            {
                Clipboard.SetText(RunningDevice.Uid);
                lbl_Power.Text = DeviceName + "\r\n"+ RunningDevice.Evb.Name + "\r\n" + RunningDevice.Sensor.Series+" / "+RunningDevice.Sensor.Name +" : " + RunningDevice.Uid+ "\r\nUID copied to the clipboard !";
                Timer1.Enabled = true;
            }
        }
        #endregion
        #region Manual
        private void NumericUpDown_AcqTime_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the acquisition-time box acts like pressing the start/stop button.
            if (e.KeyCode == Keys.Return)
            {
                btn_ReadingOutput.PerformClick();
            }
        }

        private void NumericUpDown_DataRate_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the data-rate box acts like pressing the start/stop button.
            if (e.KeyCode == Keys.Return)
            {
                btn_ReadingOutput.PerformClick();
            }
        }
        #endregion
        #region Close
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only while the worker is running; an idle form closes with no
            // question.
            if (BackgroundWorker_GyproAcquisition.IsBusy)
            {
                System.Media.SystemSounds.Exclamation.Play();
                DialogResult result = MessageBox.Show("An acquisition is in progress, do you really want close the application ?", "Close confirmation", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // Presses the start/stop button, then blocks the UI thread for 100 ms. The
                    // close then proceeds whether or not the worker has finished by then.
                    btn_ReadingOutput.PerformClick();
                    Thread.Sleep(100);
                    e.Cancel = false;
                }
                else
                {
                    // Answering No cancels the close and leaves the acquisition running.
                    e.Cancel = true;
                    return;
                }
            }
        }
        #endregion
        #region Misc
        /// <summary>
        /// Builds a new array with the same element type and copies min(old length, new length)
        /// elements by flat index. For example, shrinking 8 to 4 keeps the first 4, and growing 8
        /// to 16 keeps all 8 and leaves the rest at their default. For multi-dimensional arrays the
        /// copy follows row-major order, so elements can move between rows when an inner size
        /// changes.
        /// </summary>
        private static Array ResizeArray(Array arr, int[] newSizes) // Array resize function
        {
            // Throws when the number of new sizes differs from the array's rank.
            if (newSizes.Length != arr.Rank)
                throw new ArgumentException("arr must have the same number of dimensions " + "as there are elements in newSizes", "newSizes");

            var temp = Array.CreateInstance(arr.GetType().GetElementType(), newSizes);
            int length = arr.Length <= temp.Length ? arr.Length : temp.Length;
            Array.ConstrainedCopy(arr, 0, temp, 0, length);
            return temp;
        }

        /// <summary>
        /// Uppercase hex with no prefix and no padding: 255 gives "FF". A negative value prints its
        /// 64-bit two's complement, so -1 gives sixteen F characters.
        /// </summary>
        private string ToHex(long value)
        {
            return String.Format("{0:X}", value);
        }

        /// <summary>
        /// Accepts an optional "0x" or "0X" prefix: "0x1A" gives 26. Sixteen hex digits with the
        /// top bit set parse as a negative value, so the output of ToHex(-1) comes back as -1.
        /// Non-hex text throws FormatException, and more than sixteen significant digits throw
        /// OverflowException.
        /// </summary>
        private long FromHex(string value)
        {
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(2);
            }
            return long.Parse(value, System.Globalization.NumberStyles.HexNumber);
        }
        #endregion
        #region Help
        private void button_help_Click(object sender, EventArgs e)
        {
            // Opens a new non-modal help window on every click, so several can be open at once.
            OnlineHelp help_form = new OnlineHelp();
            help_form.Show();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same behaviour as the help button: a new non-modal window on each click.
            OnlineHelp help_form = new OnlineHelp();
            help_form.Show();
        }
        #endregion
        #region FlatForm
        /// <summary>
        /// Recognised kinds are "error", "info" and "succes", spelled exactly as written. Any other
        /// string keeps the box's previous kind but still shows the text. The box stays visible
        /// until timer_flatalert ticks.
        /// </summary>
        private void FlatErrorAlert(string type, string text)
        {
            if (type == "error")
            {
                flatAlertBox_Main.kind = FlatUI.FlatAlertBox._Kind.Error;
            }
            else if (type == "info")
            {
                flatAlertBox_Main.kind = FlatUI.FlatAlertBox._Kind.Info;
            }
            else if (type == "succes")
            {
                flatAlertBox_Main.kind = FlatUI.FlatAlertBox._Kind.Success;
            }
            flatAlertBox_Main.Text = text;
            flatAlertBox_Main.Visible = true;
            timer_flatalert.Enabled = true;
        }

        private void timer_flatalert_Tick(object sender, EventArgs e)
        {
            // One-shot: it hides the alert and stops itself, so each FlatErrorAlert call shows the
            // box for a single interval.
            flatAlertBox_Main.Visible = false;
            timer_flatalert.Enabled = false;
        }
        #endregion
        #region Gypro Acquisition Button Control
        // Gypro Control functions
        private void LaunchStopClassicAcquisition()
        {
            // Acts as a toggle. When idle, it validates, prepares and starts a classic run. When
            // busy, it only requests cancellation, which the worker has to observe before it
            // actually stops.
            try
            {
                if (BackgroundWorker_GyproAcquisition.IsBusy != true) // is acquisition busy ?
                {
                    // A true result means validation failed or the user declined to overwrite, so
                    // no command is sent and the worker is not started.
                    if (Init_Acquisition_Gypro()) return;
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                    BackgroundWorker_GyproAcquisition.RunWorkerAsync(); // launch acquisition into background worker
                }
                else
                {
                    BackgroundWorker_GyproAcquisition.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the init step, the serial write or the worker start,
                // including when the port is not open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!BackgroundWorker_GyproAcquisition.IsBusy)
                {
                    // A start that failed closes the record file it opened and leaves the running
                    // state.
                    if (cb_ReadingRecord.Checked) sw?.Close();
                    // Restores the START state only when the worker was never started; a failure
                    // during cancellation leaves the running UI as it is.
                    EnableUI(true, false);
                    lbl_ReadingGyproBusy.Visible = false;
                }
            }
        }

        private void LaunchFreeAcquisition()
        {
            try
            {
                // Does nothing while the worker is busy; unlike the classic launcher, it never
                // stops a run.
                if (!BackgroundWorker_GyproAcquisition.IsBusy)
                {
                    // Prepares the free-compass state and charts before the read command, so the
                    // worker finds them ready. Failures here only show a message and don't restore
                    // the UI.
                    Init_FreeCompass();
                    InitAllCharts();
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                    BackgroundWorker_GyproAcquisition.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void StopFreeAcquisition()
        {
            try
            {
                // Cancels only while a free acquisition is running. Init_Acquisition_Gypro clears
                // IsFreeAcq, so a classic run is never stopped from here.
                if (BackgroundWorker_GyproAcquisition.IsBusy && IsFreeAcq)
                {
                    BackgroundWorker_GyproAcquisition.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LaunchDebugAcquisition()
        {
            try
            {
                if (!BackgroundWorker_GyproAcquisition.IsBusy)
                {
                    // A true result from Init_Debug aborts before the charts are reset or any
                    // command is sent.
                    if (Init_Debug()) return;
                    InitAllCharts();
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                    BackgroundWorker_GyproAcquisition.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LaunchStartupTimeAcquisition()
        {
            try
            {
                if (!BackgroundWorker_GyproAcquisition.IsBusy)
                {
                    // Sends the startup-time command instead of the output-read command, and does
                    // not reset the charts.
                    Init_Acquisition_Startuptime();
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorStartupTime);
                    BackgroundWorker_GyproAcquisition.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Manual Button
        private void Button_StartStop_ReadRateTemp_Click(object sender, EventArgs e)
        {
            LaunchStopClassicAcquisition();
        }
        #endregion
        #region Recording UI Control
        private void cb_ReadingRecord_CheckedChanged(object sender, EventArgs e)
        {
            // Turning recording on enables the file fields and proposes a name of today's date as
            // yyyyMMdd, an underscore, then the device UID. This replaces any name typed earlier.
            if (cb_ReadingRecord.Checked)
            {
                tb_ReadingFileName.Enabled = true;
                tb_ReadingDirectory.Enabled = true;
                btn_ReadingDirectory.Enabled = true;
                tb_ReadingFileName.Text = DateTime.Today.ToString("yyyyMMdd") + "_" + RunningDevice.Uid;
            }

            else
            {
                tb_ReadingFileName.Enabled = false;
                tb_ReadingDirectory.Enabled = false;
                btn_ReadingDirectory.Enabled = false;
            }
        }

        private void Button_RecordDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog1.ShowNewFolderButton = true;
            DialogResult result = FolderBrowserDialog1.ShowDialog();

            // Cancelling the dialog keeps the current directory text.
            if (result == DialogResult.OK)
            {
                tb_ReadingDirectory.Text = FolderBrowserDialog1.SelectedPath;
            }

        }
        #endregion
        #region Other
        private void PictureBox_GyroRotate_Click(object sender, EventArgs e)
        {
            // XOR with true flips the rotation sense on each click.
            RotationSense ^= true;
        }
        #endregion
        #region UI Control
        /// <summary>
        /// Enabled false is the running state: the settings panels are locked and the button reads
        /// STOP in grey. Enabled true restores START and makes the record fields follow the
        /// checkbox. Full also shows or hides the live-object group and its panels, and enables
        /// gb_RS422 exactly when the rest is disabled; without Full, gb_RS422 is always disabled.
        /// </summary>
        private void EnableUI(bool Enabled, bool Full)
        {
            panel_main_2_SR.Enabled = Enabled;
            panel_main_3_MTP.Enabled = Enabled;
            panel_main_4_others.Enabled = Enabled;
            panel_main_6_developper.Enabled = Enabled;
            nud_ReadingAcqTime.Enabled = Enabled;
            gb_Reading2.Enabled = Enabled;

            if (Enabled)
            {
                btn_ReadingOutput.Text = "START";
                btn_ReadingOutput.BackColor = Constants.COLOR_BLUE;
                tb_ReadingDirectory.Enabled = cb_ReadingRecord.Checked;
                tb_ReadingFileName.Enabled = cb_ReadingRecord.Checked;
                btn_ReadingDirectory.Enabled = cb_ReadingRecord.Checked;
            }
            else
            {
                btn_ReadingOutput.Text = "STOP";
                btn_ReadingOutput.BackColor = Constants.COLOR_GREY;
            }

            if (Full)
            {
                gb_LiveObject.Visible = Enabled;
                panel_main_1_reading.Enabled = Enabled;
                panel_main_5_compass_plane.Enabled = Enabled;
                gb_RS422.Enabled = !Enabled;
            }
            else
            {
                gb_RS422.Enabled = false;
            }
        }
        #endregion
        #region Charts
        private void InitAllCharts()
        {
            // Resets the reading charts first, then the live charts, using the same device flags
            // for both.
            InitFirstCharts();
            InitLiveCharts();
        }

        private void InitFirstCharts()
        {
            chart_ReadingOutput.Series["Rate"].Points.Clear();
            chart_ReadingTemp.Series["Temp"].Points.Clear();
            // The temperature series is seeded with a single (0,0) point after clearing.
            chart_ReadingTemp.Series["Temp"].Points.AddXY(0, 0);

            // With temperature calibration, the axis spans the sensor's limits in five steps:
            // TempMin -40 and TempMax 85 give an interval of 25. Without it, the axis covers raw
            // counts from 0 to TempRange in steps of a quarter of that range.
            if (RunningDevice.TempCal)
            {
                lbl_ReadingTemp.Text = "Temperature Output (°C) :";
                lbl_ReadingTemp.ForeColor = Constants.COLOR_BLUE;
                chart_ReadingTemp.Series["Temp"].Color = Constants.COLOR_BLUE;
                chart_ReadingTemp.ChartAreas[0].AxisY.Minimum = RunningDevice.Sensor.TempMin;
                chart_ReadingTemp.ChartAreas[0].AxisY.Maximum = RunningDevice.Sensor.TempMax;
                chart_ReadingTemp.ChartAreas[0].AxisY.Interval = (RunningDevice.Sensor.TempMax - RunningDevice.Sensor.TempMin)/5;
            }
            else
            {
                lbl_ReadingTemp.Text = "Temperature Output (LSB) :";
                lbl_ReadingTemp.ForeColor = Constants.COLOR_GREY;
                chart_ReadingTemp.Series["Temp"].Color = Constants.COLOR_GREY;
                chart_ReadingTemp.ChartAreas[0].AxisY.Minimum = 0;
                chart_ReadingTemp.ChartAreas[0].AxisY.Maximum = (double)RunningDevice.Sensor.ASIC.TempRange;
                chart_ReadingTemp.ChartAreas[0].AxisY.Interval = ((RunningDevice.Sensor.ASIC.TempRange / 4));
            }

            // Compensated output plots doubles in physical units; raw output plots Int32 counts.
            // Raw mode moves the plot area 4 points right and narrows it by 4 points, so both
            // layouts end at about 98.32 percent of the chart width.
            if (RunningDevice.OutputComp)
            {
                if (RunningDevice.Sensor.IsAccelero) lbl_ReadingOutput.Text = "Acceleration Output (g) :";
                else lbl_ReadingOutput.Text = "Rate Output (°/s) :";
                lbl_ReadingOutput.ForeColor = Constants.COLOR_BLUE;
                chart_ReadingOutput.Series["Rate"].Color = Constants.COLOR_BLUE;
                chart_ReadingOutput.Series["Rate"].YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Height = 77.99202f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Width = 91.39336f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.X = 6.9311f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Y = 5.58511f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Height = 77.99202f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Width = 91.39336f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.X = 6.9311f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Y = 5.58511f;
            }
            else
            {
                if (RunningDevice.Sensor.IsAccelero) lbl_ReadingOutput.Text = "Acceleration Output (LSB) :";
                else lbl_ReadingOutput.Text = "Rate Output (LSB) :";
                lbl_ReadingOutput.ForeColor = Constants.COLOR_GREY;
                chart_ReadingOutput.Series["Rate"].Color = Constants.COLOR_GREY;
                chart_ReadingOutput.Series["Rate"].YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Int32;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Height = 77.99202f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Width = 87.39336f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.X = 10.9311f;
                chart_ReadingOutput.ChartAreas[0].InnerPlotPosition.Y = 5.58511f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Height = 77.99202f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Width = 87.39336f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.X = 10.9311f;
                chart_ReadingTemp.ChartAreas[0].InnerPlotPosition.Y = 5.58511f;
            }

            // The X axis starts at REF_DATETIME as an OLE date. Labels show minutes and seconds
            // when averaging, and hundredths of a second otherwise.
            chart_ReadingOutput.ChartAreas[0].AxisX.Minimum = Constants.REF_DATETIME.ToOADate();
            if (cb_ReadingAverage.Checked) chart_ReadingOutput.ChartAreas[0].AxisX.LabelStyle.Format = "mm:ss";
            else chart_ReadingOutput.ChartAreas[0].AxisX.LabelStyle.Format = "ff";
            chart_ReadingOutput.ChartAreas[0].RecalculateAxesScale();

            chart_ReadingTemp.Update();
            chart_ReadingOutput.Update();
        }

        private void InitLiveCharts()
        {
            // Uses the same temperature axis rules as InitFirstCharts, applied to the live chart.
            if (RunningDevice.TempCal)
            {
                chart_LiveTemp.ChartAreas[0].AxisY.Minimum = RunningDevice.Sensor.TempMin;
                chart_LiveTemp.ChartAreas[0].AxisY.Maximum = RunningDevice.Sensor.TempMax;
                chart_LiveTemp.ChartAreas[0].AxisY.Interval = (RunningDevice.Sensor.TempMax - RunningDevice.Sensor.TempMin) / 5;
                chart_LiveTemp.Series["Series1"].Color = Constants.COLOR_BLUE;
                gb_LiveTemp.Text = "Temperature (°C)";
            }
            else
            {
                chart_LiveTemp.ChartAreas[0].AxisY.Minimum = 0;
                chart_LiveTemp.ChartAreas[0].AxisY.Maximum = (double)RunningDevice.Sensor.ASIC.TempRange;
                chart_LiveTemp.ChartAreas[0].AxisY.Interval = ((RunningDevice.Sensor.ASIC.TempRange / 4));
                chart_LiveTemp.Series["Series1"].Color = Constants.COLOR_GREY;
                gb_LiveTemp.Text = "Temperature (LSB)";
            }

            if (RunningDevice.OutputComp)
            {
                chart_LiveRate.Series["Series1"].Color = Constants.COLOR_BLUE;
                lbl_LiveInt.ForeColor = Constants.COLOR_BLUE;
                lbl_LiveOutput.ForeColor = Constants.COLOR_BLUE;
                if (RunningDevice.Sensor.IsAccelero)
                {
                    lbl_LiveOutput.Text = "Acceleration :\r\n0 g";
                    gb_LiveOutput.Text = "Acceleration (g)";
                }
                else
                {
                    lbl_LiveOutput.Text = "Rate :\r\n0 °/s";
                    gb_LiveOutput.Text = "Rate (°/s)";
                }

                // Compensated output spans plus or minus InertialRange in five steps: a range of
                // 300 gives -300 to 300 with an interval of 120.
                chart_LiveRate.ChartAreas[0].AxisY.Minimum = RunningDevice.Sensor.InertialRange * -1;
                chart_LiveRate.ChartAreas[0].AxisY.Maximum = RunningDevice.Sensor.InertialRange;
                chart_LiveRate.ChartAreas[0].AxisY.Interval = (RunningDevice.Sensor.InertialRange - RunningDevice.Sensor.InertialRange * -1d)/5d;
            }
            else
            {
                chart_LiveRate.Series["Series1"].Color = Constants.COLOR_GREY;
                lbl_LiveInt.ForeColor = Constants.COLOR_GREY;
                lbl_LiveOutput.ForeColor = Constants.COLOR_GREY;
                if (RunningDevice.Sensor.IsAccelero)
                {
                    gb_LiveOutput.Text = "Acceleration (LSB)";
                    lbl_LiveOutput.Text = "Acceleration :\r\n0 LSB";
                }
                else
                {
                    gb_LiveOutput.Text = "Rate (LSB)";
                    lbl_LiveOutput.Text = "Rate :\r\n0 LSB";
                }

                // Raw output spans the signed 24-bit range; (8388607 + 8388608) / 5 gives 3355443
                // exactly.
                chart_LiveRate.ChartAreas[0].AxisY.Minimum = -8388608;
                chart_LiveRate.ChartAreas[0].AxisY.Maximum = 8388607;
                chart_LiveRate.ChartAreas[0].AxisY.Interval = (8388607 + 8388608) / 5;
            }
        }
        #endregion
        #region OtherFunction
        /// <summary>
        /// Returns true to abort the start and false once everything is ready. A record file is
        /// opened only when recording is checked and IsDebug is false. Every abort re-enables the
        /// acquisition-time box, the button, the record checkbox and the file fields before
        /// returning.
        /// </summary>
        private bool Init_Acquisition_Gypro()
        {
            if (cb_ReadingRecord.Checked && !IsDebug)
            {
                if (String.IsNullOrEmpty(tb_ReadingDirectory.Text) || String.IsNullOrEmpty(tb_ReadingFileName.Text))
                {
                    MessageBox.Show("Error : Problem with Record Directory or File Name", "Error !", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    nud_ReadingAcqTime.Enabled = true;
                    btn_ReadingOutput.Enabled = true;
                    cb_ReadingRecord.Enabled = true;
                    tb_ReadingDirectory.Enabled = true;
                    tb_ReadingFileName.Enabled = true;
                    return true;
                }
                else
                {
                    // Creates a missing record directory, including any parent directories, before
                    // the file is opened.
                    if (!Directory.Exists(tb_ReadingDirectory.Text))
                    {
                        Directory.CreateDirectory(tb_ReadingDirectory.Text);
                    }
                    // The file is the directory, a backslash, the file name and ".csv".
                    string path_file = tb_ReadingDirectory.Text + "\\" + tb_ReadingFileName.Text + ".csv";
                    if (File.Exists(path_file))
                    {
                        DialogResult result = MessageBox.Show("Warning : Record file already exits !" + "\r\n" + path_file + "\r\n\r\n" + "Overwrite this file ?", "Warning !", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Declining the overwrite aborts without opening any file.
                        if (result == DialogResult.No)
                        {
                            nud_ReadingAcqTime.Enabled = true;
                            btn_ReadingOutput.Enabled = true;
                            cb_ReadingRecord.Enabled = true;
                            tb_ReadingDirectory.Enabled = true;
                            tb_ReadingFileName.Enabled = true;
                            return true;
                        }
                    }
                    // Creates or truncates the file and assigns it to sw, the writer that the
                    // failure path in LaunchStopClassicAcquisition closes.
                    sw = File.CreateText(path_file);
                    // This default is replaced in every branch below.
                    string outputtype = "Angular Rate [LSB]";
                    if (RunningDevice.OutputComp)
                    {
                        if (RunningDevice.Sensor.IsAccelero)
                        {
                            outputtype = "Acceleration [g]";
                        }
                        else
                        {
                            outputtype = "Angular Rate [°/s]";
                        }
                    }
                    else
                    {
                        if (RunningDevice.Sensor.IsAccelero)
                        {
                            outputtype = "Acceleration [LSB]";
                        }
                        else
                        {
                            outputtype = "Angular Rate [LSB]";
                        }
                    }

                    string tempoutputtype = "Temperature [LSB]";
                    if (RunningDevice.TempCal)
                    {
                        tempoutputtype = "Temperature [°C]";
                    }

                    // The header has three semicolon-separated columns, e.g. "Angular Rate
                    // [°/s];Temperature [°C];Self-Test".
                    sw.WriteLine(outputtype +";" +  tempoutputtype +";Self-Test");
                }
            }
            // The charts are reset here, before REF_DATETIME is set below, so the X-axis minimum
            // takes whatever value REF_DATETIME held at this moment.
            InitAllCharts();
            EnableUI(false, false);
            lbl_ProgressReading.Visible = true;
            lbl_ProgressReading.ForeColor = ColorTranslator.FromHtml("#000000");
            lbl_ReadingGyproBusy.Text = "Warning :\r\n" + "Reading sensor in Progress";
            lbl_ReadingGyproBusy.ForeColor = Constants.COLOR_RED;
            lbl_ReadingGyproBusy.Visible = true;
            Constants.REF_DATETIME = new DateTime(2000, 12, 31);
            // Seconds are converted to milliseconds, so 10 gives 10000, which also becomes the
            // progress bar maximum. Convert.ToInt32 rounds a fractional decimal to the nearest
            // integer, with ties going to even.
            AcqTime = Convert.ToInt32(nud_ReadingAcqTime.Value) * 1000;
            pgr_ReadingOutput.Maximum = AcqTime;
            Array.Clear(DataRX_Gypro, 0, DataRX_Gypro.Length);  // Clear the looped array to allow next time
            int[] newSize = { N_FIR };
            // ResizeArray keeps the old contents, so the following Clear is what leaves the N_FIR
            // filter buffer at zero.
            x_buffer = (double[])ResizeArray(x_buffer, newSize);
            Array.Clear(x_buffer, 0, x_buffer.Length);  // Clear the looped array to allow next time
            // All three mode flags are cleared, marking this as a classic run; StopFreeAcquisition
            // relies on IsFreeAcq being false here.
            IsFreeAcq = false;
            IsDebug = false;
            IsSupTime = false;
            return false;
        }
        #endregion
    }
}
