/*
 * Serial acquisition for the main form: a BackgroundWorker reads 6-byte frames from the Arduino
 * serial port, decodes each into output, temperature and self-test, and reports snapshot arrays to
 * the UI thread. ProgressChanged sends each snapshot to the live, startup-time or main tab
 * refresher, picked by the IsFreeAcq, IsDebug and IsSupTime flags. RunWorkerCompleted drains the
 * port, works out the startup time from the stored Outputs, closes the record writer and clears
 * every mode flag. The button handlers send commands to the Arduino to switch the temperature and
 * gyro output modes and to read or write temperature calibration coefficients.
 * RunningDevice.TempCal and RunningDevice.OutputComp are set by those handlers and also decide how
 * every frame is decoded, so the two must stay in step with the device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using System.Threading;
using System.Diagnostics;
using Evaluation_Tool.Sources_Files.Class;

using System.Media;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        #region GyproAcquisition
        /// <summary>
        /// Worker body. It has two shapes: a timed loop for the main, live and debug runs, or a
        /// fixed 3000-frame capture when IsSupTime is set.
        /// </summary>
        private void BackgroundWorker_GyproAcquisition_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker was started with WorkerReportsProgress and cancellation in use; both
            // ReportProgress and CancellationPending below go through this reference.
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            // Timed branch: frames are read until AcqTime milliseconds have passed on
            // ChronoAcquisition, or until cancellation.
            if (!IsSupTime)
            {
                int nSamp = 0;
                double AutoCalOffset = 0;
                // Frames per second for the angle integration: the nominal rate until the
                // auto-calibration second, when it runs, measures it.
                int DataNum = Constants.DATARATE_DEFAULT_SUT;
                // Running angle from InclinaisonAngleCalc, carried across iterations by ref; it
                // stays 0 outside the live tab.
                double Sum = 0;
                Stopwatch ChronoAcquisition = new Stopwatch();
                ChronoAcquisition.Start();
                Stopwatch ChronoPlot = new Stopwatch();
                ChronoPlot.Start();
                // The checkbox states are read once here, so changing them mid-run has no effect
                // until the next run.
                bool Average = cb_ReadingAverage.Checked;
                bool Record = cb_ReadingRecord.Checked;

                while (ChronoAcquisition.Elapsed.TotalMilliseconds < AcqTime)
                {
                    if (!backgroundWorker.CancellationPending)
                    {
                        // Live tab: the first pass, while AutoCalibration is set, averages one
                        // second of frames to get the zero offset.
                        SensorData SensorData_Corrected = new SensorData();
                        if (IsFreeAcq)
                        {                       
                            if (AutoCalibration)
                            {
                                SensorData_Corrected = ReadSensorOutputAveraged(1);

                                // Cleared so the calibration second happens once per run; the next
                                // passes read single frames.
                                AutoCalibration = false;
                                // The averaged output becomes the offset subtracted from every
                                // later frame, and the frame count of that one second becomes the
                                // rate used for the integration step.
                                AutoCalOffset = SensorData_Corrected.Output;
                                DataNum = SensorData_Corrected.N;
                            }
                            else
                            {
                                // Order matters: the offset is removed before integration, and
                                // InclinaisonAngleCalc works on the unfiltered rate and advances
                                // nSamp before DatasFiltering gets that same counter.
                                SensorData_Corrected = ReadSensorOutput();
                                SensorData_Corrected.Output -= AutoCalOffset;

                                InclinaisonAngleCalc(SensorData_Corrected, ref nSamp, ref Sum, DataNum);
                                SensorData_Corrected.Output = DatasFiltering(RunningDevice.Sensor.Filter, SensorData_Corrected, ref nSamp);
                            }
                        }
                        else if (IsDebug)
                        {
                            // Debug run: every single frame goes to the record writer, which must
                            // already be open.
                            SensorData_Corrected = ReadSensorOutput();
                            // One CSV line per frame: output;temperature;selftest.
                            sw.WriteLine(SensorData_Corrected.Output.ToString() + ';' + SensorData_Corrected.Temperature.ToString() + ';' + SensorData_Corrected.SelfTest.ToString());
                        }
                        else
                        {
                            // An averaged read blocks for about a second and returns the mean of
                            // every frame in it, so each loop pass yields one averaged sample.
                            if (Average)
                                SensorData_Corrected = ReadSensorOutputAveraged(1);
                            else
                                SensorData_Corrected = ReadSensorOutput();

                            // Recording writes the same CSV layout as the debug branch.
                            if (Record)
                                sw.WriteLine(SensorData_Corrected.Output.ToString() + ';' + SensorData_Corrected.Temperature.ToString() + ';' + SensorData_Corrected.SelfTest.ToString());
                        }

                        // Elapsed run time in whole milliseconds; used as the plot X value and to
                        // compute the progress.
                        int x = (int)ChronoAcquisition.Elapsed.TotalMilliseconds;

                        // Snapshots are sent at most about every 20 ms to keep the UI thread
                        // responsive; in averaging mode every sample is sent, as each one already
                        // took about a second.
                        if (ChronoPlot.Elapsed.TotalMilliseconds > 20 | Average)
                        {
                            DataRX_Gypro[0] = x;
                            DataRX_Gypro[1] = SensorData_Corrected.Output;
                            DataRX_Gypro[2] = SensorData_Corrected.Temperature;
                            DataRX_Gypro[3] = SensorData_Corrected.SelfTest;
                            // Slot 4 carries the angle, which only the live tab shows.
                            DataRX_Gypro[4] = Sum;

                            // Percentage of AcqTime elapsed, e.g. 1500 ms of 3000 ms gives 50. Each
                            // report carries its own copy of the samples, as the worker goes on
                            // filling DataRX_Gypro while the UI thread plots.
                            backgroundWorker.ReportProgress((int)(Convert.ToInt32(DataRX_Gypro[0]) * 100L / AcqTime), DataRX_Gypro.Clone());
                            // The throttle interval restarts only after a report.
                            ChronoPlot.Restart();
                        }
                    }
                    else
                    {
                        // Cancel marks the result as cancelled, so RunWorkerCompleted greys the
                        // progress label instead of showing 100 %.
                        e.Cancel = true;
                        break;
                    }
                }

                ChronoAcquisition.Stop();
                ChronoPlot.Stop();
            }
            else
            {
                // Startup-time capture: exactly 3000 frames into Outputs[0..2999], with no time
                // limit and no cancellation check.
                for (int i = 0; i <= 2999; i++)
                {
                    SensorData SensorData_Corrected = ReadSensorOutput();
                    // Every frame is kept for the analysis in RunWorkerCompleted; only some are
                    // plotted live.
                    Outputs[i] = SensorData_Corrected.Output;

                    // The % binds first, so this is (i % 50) * 10 == 0, true for i = 0, 50, 100
                    // and so on: every 50th frame is plotted.
                    if (i % 50 * 10 == 0 || i == 0)
                    {
                        DataRX_Gypro[0] = i;
                        DataRX_Gypro[1] = SensorData_Corrected.Output;
                        DataRX_Gypro[2] = SensorData_Corrected.Temperature;
                        DataRX_Gypro[3] = SensorData_Corrected.SelfTest;
                        // No angle is computed during the startup capture.
                        DataRX_Gypro[4] = 0;

                        backgroundWorker.ReportProgress(i / Constants.ACQ_TIME_SUT, DataRX_Gypro.Clone());

                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread with the cloned array, so the worker may overwrite DataRX_Gypro
        /// while this one is being drawn. The flags are checked in a fixed order, and the main tab
        /// is the fallback when none is set.
        /// </summary>
        private void BackgroundWorker_GyproAcquisition_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            double[] Data = (double[])e.UserState;

            if (IsFreeAcq)
            {
                RefreshUI_LiveTab(Data);
            }
            else if (IsDebug)
            {
                // A debug run fills this bar to at most half; RunWorkerCompleted sets it to 50
                // when the run ends.
                pgb_OthersSupport.Value = e.ProgressPercentage / 2;
            }
            else if (IsSupTime)
            {
                RefreshUI_OthersTab(Data);
            }
            else
            {
                RefreshUI_MainTab(Data, e.ProgressPercentage);
            }
        }
        /// <summary>
        /// Runs on the UI thread after the worker stops, whether it finished, was cancelled or
        /// threw.
        /// </summary>
        private void BackgroundWorker_GyproAcquisition_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Outside the startup-time run the output-read command is sent and the USB delay is
            // waited out before the buffers are emptied, so frames still in flight are dropped.
            if (!IsSupTime)
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                Thread.Sleep(Constants.TRANSFERT_USB);
            }

            // Both buffers are discarded so the next command exchange does not read leftover frame
            // bytes.
            SerialPort_Arduino.DiscardInBuffer();
            SerialPort_Arduino.DiscardOutBuffer();

            // Error path: the UI is reset, but the mode flags and the result processing below are
            // skipped.
            if (e.Error != null)
            {
                // A failed recorded run still closes its record file, so the frames it wrote are
                // kept.
                if (cb_ReadingRecord.Checked && !IsDebug && !IsFreeAcq && !IsSupTime) sw.Close();
                pgr_ReadingOutput.Value = 0;
                lbl_ProgressReading.ForeColor = Constants.COLOR_GREY;
                // With AskPoweroff set, the port is closed only if it is still open.
                if (AskPoweroff && SerialPort_Arduino.IsOpen) { SerialPort_Arduino.Close(); }
            }
            else
            {
                // With Power cleared, the port is closed and the handler returns early, skipping
                // the result processing, EnableUI and the flag reset below.
                if (!Power)
                {
                    SerialPort_Arduino.Close();
                    
                    btn_ReadingOutput.Text = "START";
                    pgr_ReadingOutput.Value = 0;
                    this.Cursor = Cursors.Default;
                    return;
                }

                // The local copy keeps the open check and the three calls on the same port object.
                if (AskPoweroff)
                {
                    var serialPort = SerialPort_Arduino;
                    if (serialPort.IsOpen)
                    {
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        serialPort.Close();
                    }
                }


                // STARTUP TIME
                if (IsSupTime)
                {
                    this.Cursor = Cursors.WaitCursor;

                    // The full capture is redrawn at 1 ms per frame, so index 1000 sits at the 1 s
                    // mark on the time axis.
                    chart_Startuptime.Series["Rate_Startup"].Points.Clear();
                    for (int i = 0; i <= 2999; i++)
                        chart_Startuptime.Series["Rate_Startup"].Points.AddXY(Constants.REF_DATETIME.AddSeconds(i / 1000d), Outputs[i]);

                    // The noise band is taken from the last second of the capture, indices 2000 to
                    // 2999, taken as the settled output.
                    double sum = 0, mean = 0, std = 0, count = 0, result = 0;

                    for (int i = 2000; i <= 2999; i++)
                    {
                        sum += Outputs[i];
                    }

                    // Mean of exactly 1000 samples.
                    mean = sum / 1000;

                    for (int i = 2000; i <= 2999; i++)
                    {
                        double temp = Outputs[i] - mean;
                        std += (temp) * (temp);
                    }

                    // Population standard deviation, divided by N = 1000 and not N - 1.
                    std = Math.Sqrt(std / 1000);

                    // Scans from index 1000 (the 1 s mark) for the first run of 100 consecutive
                    // samples strictly inside mean ± 3·std; any sample outside resets the run.
                    for (int i = 1000; i <= 2999; i++)
                    {
                        if (Outputs[i] < (mean + 3 * std) & Outputs[i] > (mean - 3 * std))
                        {
                            count++;
                        }
                        else
                        {
                            count = 0;
                            continue;
                        }

                        if (count == 100)
                        {
                            // The run's first index: a run starting at 1250 reaches count 100 at i
                            // = 1349, giving 1350 - 100 = 1250.
                            result = (i + 1) - count;
                            break;
                        }
                    }

                    // Converted to seconds after the 1 s mark: 1250 gives (1250 - 1000) / 1000 =
                    // 0.25 s. If no run of 100 is found, result stays 0 and this gives -1 s.
                    result -= 1000;
                    result /= 1000;

                    // The cursor selection spans from the 1 s mark to 1 + result seconds on the
                    // chart's date axis, marking the measured startup interval.
                    chart_Startuptime.ChartAreas[0].CursorX.Position = new DateTime(2000, 12, 31).AddSeconds(1d).ToOADate();
                    chart_Startuptime.ChartAreas[0].CursorX.SelectionStart = new DateTime(2000, 12, 31).AddSeconds(1d).ToOADate();
                    chart_Startuptime.ChartAreas[0].CursorX.SelectionEnd = new DateTime(2000, 12, 31).AddSeconds(1d + result).ToOADate();
                    chart_Startuptime.ChartAreas[0].AxisX.Minimum = new DateTime(2000, 12, 31).AddSeconds(0.95d).ToOADate();
                    chart_Startuptime.ChartAreas[0].AxisX.Maximum = new DateTime(2000, 12, 31).AddSeconds(1.05d + result).ToOADate();
                    chart_Startuptime.ChartAreas[0].AxisX.Maximum = new DateTime(2000, 12, 31).AddSeconds(2d + result).ToOADate();

                    chart_Startuptime.Update();

                    // Update UI
                    lbl_Startuptime.Text = "Startup Time :\r\n" + Math.Round(result, 4).ToString() + " s";

                    btn_StartupTime.Text = "Start";

                    GC.Collect();
                    this.Cursor = Cursors.Default;

                }
                // DEBUG
                else if (IsDebug)
                {
                    // Debug run: the bar is set to its halfway mark, the file is flushed and
                    // closed, and SendMail is called after it.
                    pgb_OthersSupport.Value = 50;
                    sw.Flush();
                    sw.Close();
                    SendMail();
                }
                // MASSPROD//OTHERS TABS
                else
                {
                    // A cancelled run leaves the last percentage text but greys it; a full run
                    // forces the text to 100 %.
                    if (e.Cancelled)
                    {
                        lbl_ProgressReading.ForeColor = Constants.COLOR_GREY;
                    }
                    else
                    {
                        lbl_ProgressReading.ForeColor = Constants.COLOR_BLUE;
                        lbl_ProgressReading.Text = "100 %";
                    }

                    // An audible signal only when the window is minimised.
                    if (WindowState == FormWindowState.Minimized)
                    {
                        SystemSounds.Asterisk.Play();
                    }

                    // In this branch IsDebug and IsSupTime are already false, so this closes the
                    // record file for a recorded run that was not on the live tab, then opens the
                    // record folder in the shell.
                    if (cb_ReadingRecord.Checked && !IsDebug && !IsFreeAcq && !IsSupTime)
                    {
                        sw.Flush();
                        sw.Close();
                        Process.Start(tb_ReadingDirectory.Text);
                    }

                    // When the compass panel is showing, the busy label stays visible as a notice;
                    // otherwise it is hidden.
                    if (panel_main_5_compass_plane.Visible)
                    {
                        lbl_ReadingGyproBusy.Text = "Warning :\r\nReading sensor finished";
                        lbl_ReadingGyproBusy.ForeColor = Constants.COLOR_BLUE;
                    }
                    else { lbl_ReadingGyproBusy.Visible = false; }
                }
                GC.Collect();



                // Controls are re-enabled and the self-test display reset only on the error-free
                // path that got this far.
                EnableUI(true, false);
                pb_ReadingSt.Image = Properties.Resources.check_blue;
                lbl_ReadingSt.Text = "Self Test :\r\nNo reading";
                cb_ReadingAverage.Enabled = true;
                cb_ReadingRecord.Enabled = true;
                // All three mode flags are cleared, so the next run is a main-tab run unless a
                // caller sets one again.
                IsDebug = IsSupTime = IsFreeAcq = false;
                
            }
            this.Cursor = Cursors.Default;

        }
        #endregion

        #region ReadSensor

        /// <summary>
        /// Reads one 6-byte frame one byte at a time, blocking on the port: bytes 0 to 3 hold the
        /// 24-bit output and the self-test bit, and bytes 4 and 5 the temperature. N is 1 in the
        /// result.
        /// </summary>
        private SensorData ReadSensorOutput()
        {
            double Sensor_value, Temp;
            int Sensor_SelfTest;
            byte[] DataBytes_RX = new byte[6];

            for (int i = 0; i <= 5; i++)
            {
                SerialPort_Arduino.Read(DataBytes_RX, i, 1);
            }

            //Get sensor value
            DataBytes_RX[0] = Convert.ToByte(DataBytes_RX[0] & 0x7F);
            // The self-test flag is bit 0 of byte 3; byte 3 then keeps only bit 7, the output's
            // lowest bit.
            Sensor_SelfTest = DataBytes_RX[3] & 0x01;
            DataBytes_RX[3] = Convert.ToByte(DataBytes_RX[3] & 0x80);

            // The four bytes are packed big-endian into a 32-bit value. Byte 0's top bit was
            // cleared above, so the 24 output bits sit at bits 30 to 7.
            Sensor_value = DataBytes_RX[0];
            Sensor_value = Sensor_value * 256 + DataBytes_RX[1];
            Sensor_value = Sensor_value * 256 + DataBytes_RX[2];
            Sensor_value = Sensor_value * 256 + DataBytes_RX[3];
            // The shift puts bit 30 into the int32 sign bit, and the division by 256 leaves the
            // signed 24-bit count: byte 3 = 0x80 alone gives 0x100 / 256 = 1, and byte 0 = 0x40
            // alone gives int.MinValue / 256 = -8388608.
            Sensor_value = Convert.ToInt32(Sensor_value) << 1;
            Sensor_value /= 256;

            //Get temperature value
            Temp = 0;
            // Temperature is a 16-bit big-endian word from bytes 4 and 5.
            Temp += Convert.ToInt32(DataBytes_RX[4]) << 8;
            Temp += DataBytes_RX[5];

            // In compensated mode the count is divided by the sensor scale factor SF; otherwise it
            // stays in LSB.
            if (RunningDevice.OutputComp) { Sensor_value /= RunningDevice.Sensor.SF; }

            //3Xasic is a different data format
            if (RunningDevice.Sensor.ASIC.isNewGen == false)
            {
               // Older ASICs keep the temperature in the upper 14 bits, so the two low bits are
               // dropped.
               Temp = Convert.ToInt32(Temp) >> 2;
            }
            
            // With calibrated temperature, the word is divided by TempSF and 273.15 is subtracted,
            // giving degrees Celsius from kelvin.
            if (RunningDevice.TempCal) { Temp = Temp / RunningDevice.Sensor.ASIC.TempSF - 273.15; }

            return new SensorData(Sensor_value, Temp, Sensor_SelfTest, 1);
        }
        /// <summary>
        /// Averages every frame read during _AcqTime seconds, decoding each one exactly as
        /// ReadSensorOutput does; N in the result is the frame count, which the live tab uses as
        /// frames per second when called with 1.
        /// </summary>
        private SensorData ReadSensorOutputAveraged(int _AcqTime)
        {
            Stopwatch ChronoAcquisition = new Stopwatch();
            ChronoAcquisition.Start();

            int DataSetSize = 0;
            double TempOut = 0;

            double SensorValueSum = 0;
            double TempValueSum = 0;
            int Sensor_SelfTest_Sum = 0;

            // Seconds to milliseconds. The shown callers pass 1, so the loop runs at least once
            // and the divisions below never get a zero count.
            _AcqTime *= 1000;

            while (ChronoAcquisition.Elapsed.TotalMilliseconds < _AcqTime)
            {
                // A fresh buffer per frame; the decoding steps below must stay identical to
                // ReadSensorOutput so averaged and single reads agree.
                byte[] DataBytes_RX = new byte[6];
                for (int i = 0; i <= 5; i++)
                {
                    SerialPort_Arduino.Read(DataBytes_RX, i, 1);
                }

                //Get sensor value
                DataBytes_RX[0] = Convert.ToByte(DataBytes_RX[0] & 0x7F);
                int Sensor_SelfTest = DataBytes_RX[3] & 0x01;
                DataBytes_RX[3] = Convert.ToByte(DataBytes_RX[3] & 0x80);

                double Sensor_value = DataBytes_RX[0];
                Sensor_value = Sensor_value * 256 + DataBytes_RX[1];
                Sensor_value = Sensor_value * 256 + DataBytes_RX[2];
                Sensor_value = Sensor_value * 256 + DataBytes_RX[3];
                Sensor_value = Convert.ToInt32(Sensor_value) << 1;
                Sensor_value /= 256;

                //Get temperature value
                double temp = 0;
                temp += Convert.ToInt32(DataBytes_RX[4]) << 8;
                temp += DataBytes_RX[5];

                if (RunningDevice.OutputComp) { Sensor_value /= RunningDevice.Sensor.SF; }

                //3Xasic is a different data format
                if (RunningDevice.Sensor.ASIC.isNewGen == false)
                {
                    temp = Convert.ToInt32(temp) >> 2;
                }
               
                if (RunningDevice.TempCal) { temp = temp / RunningDevice.Sensor.ASIC.TempSF - 273.15; }

                // Values are summed after scaling and temperature conversion, so the mean is in
                // the same units as a single read.
                SensorValueSum += Sensor_value;
                TempValueSum += temp;
                Sensor_SelfTest_Sum += Sensor_SelfTest;
                DataSetSize++;
            }
            double SensorValue = SensorValueSum / DataSetSize;
            double Temp = TempValueSum / DataSetSize;
            // Integer division: the averaged self-test is 1 only if every frame in the window had
            // the bit set.
            return new SensorData(SensorValue, Temp, Sensor_SelfTest_Sum / DataSetSize, DataSetSize);
        }
        #endregion

        #region RateToIncli
        /// <summary>
        /// Updates the angle in Sum and returns it; i counts calls and picks the buffer slot. An
        /// accelerometer gives a tilt angle from the current frame alone, and a gyro's rate is
        /// integrated over frames.
        /// </summary>
        private double InclinaisonAngleCalc(SensorData Data, ref int i, ref double Sum, int DataRate)
        {
            // Accelerometer: the output in g (scaled here when the device sends raw counts) is
            // treated as the sine of the tilt angle.
            if (RunningDevice.Sensor.IsAccelero)
            {
                if (!RunningDevice.OutputComp)
                    Sum = (Data.Output / RunningDevice.Sensor.SF);
                else
                    Sum = Data.Output;

                // Clamped to [-1, 1] so Math.Asin never gets an out-of-range value; 1.2 g reads as
                // 90°.
                if (Sum > 1)
                    Sum = 1;
                else if (Sum < -1)
                    Sum = -1;

                // Radians to degrees: 0.5 g gives asin 0.5 = 30°.
                Sum = Math.Asin(Sum);
                Sum = (Sum * 180) / Constants.MATH_PI;
            }
            else
            {
                // Gyro: the three-slot Array_Rate buffer is filled in turn by i % 3, and the 1-4-1
                // weighted sum over the three slots is taken on each frame.
                double Int = 0;
                if (i % 3 == 0)
                {
                    Array_Rate[0] = Data.Output;
                    Int = (Array_Rate[0] + (4 * Array_Rate[1]) + Array_Rate[2]) / 3;
                }
                else if ((i - 1) % 3 == 0)
                {
                    Array_Rate[1] = Data.Output;
                    Int = (Array_Rate[0] + (4 * Array_Rate[1]) + Array_Rate[2]) / 3;
                }
                else if ((i - 2) % 3 == 0)
                {
                    Array_Rate[2] = Data.Output;
                    Int = (Array_Rate[0] + (4 * Array_Rate[1]) + Array_Rate[2]) / 3;
                }
                // (f0 + 4f1 + f2) / 3 divided by 2·DataRate is half of a Simpson's-rule step over
                // two sample intervals, so each frame adds one interval's worth. A steady 100 °/s
                // at DataRate 100 gives 600 / 3 = 200, then 200 / 200 = 1° per frame, and 100°
                // after one second.
                Sum = Sum + (Int / (2 * DataRate));

                // In either output mode, an angle reaching ±360 goes back to 0 rather than
                // wrapping.
                if (RunningDevice.OutputComp)
                {
                    if (Sum >= 360 || Sum <= -360)
                    {
                        Sum = 0;
                    }
                }
                else
                {
                    if (Sum >= 360 || Sum <= -360)
                    { //Will change the value of the rotation angle
                        Sum = 0;
                    }
                }

            }
            // The counter is advanced here, so a caller that passes it on later sees the next
            // frame's index.
            i = i + 1;
            return Sum;
        }
        #endregion

        #region RefreshUI
        /// <summary>
        /// Adds one snapshot to the main tab: Data holds elapsed ms, output, temperature, self-test
        /// and angle, in that order.
        /// </summary>
        private void RefreshUI_MainTab(double[] Data, int Percent)
        {
            //convert a double into a date object
            DateTime TempDate = Constants.REF_DATETIME.AddMilliseconds(Data[0]);//Gives the time since the begin of the run
            // Charts are updated only when the chart switch is on; the text labels and progress
            // bar update either way.
            if (ftb_ChartEnable.Value == 1)
            {
                chart_ReadingOutput.Series["Rate"].Points.AddXY(TempDate, Data[1]);
                // Once the rate series is full, the oldest point goes on each add, so it scrolls
                // with a fixed length.
                if (chart_ReadingOutput.Series["Rate"].Points.Count >= Constants.DEFAULT_NB_PTS_CHART)
                {
                    chart_ReadingOutput.Series["Rate"].Points.RemoveAt(0);
                    // 86,400,000 ms is one day; longer runs switch the axis labels to show days.
                    if (Data[0] > 86400000)
                    { chart_ReadingOutput.ChartAreas[0].AxisX.LabelStyle.Format = "dd:HH:mm"; }
                    else
                    { chart_ReadingOutput.ChartAreas[0].AxisX.LabelStyle.Format = "HH:mm:ss"; }

                    // The axis starts at the oldest point still kept, so the scrolled-off time is
                    // not shown.
                    chart_ReadingOutput.ChartAreas[0].AxisX.Minimum = chart_ReadingOutput.Series["Rate"].Points.FindMinByValue("X").XValue;
                    
                }
                else
                {
                    chart_ReadingOutput.ChartAreas[0].AxisX.LabelStyle.Format = "mm:ss";
                }
                chart_ReadingOutput.ChartAreas[0].RecalculateAxesScale();
                chart_ReadingOutput.Update();

                // The temperature series keeps a fixed length: the first point is removed before
                // each add, so it must already hold at least one point.
                chart_ReadingTemp.Series["Temp"].Points.RemoveAt(0);
                chart_ReadingTemp.Series["Temp"].Points.AddXY(0, Data[2]);
            }

            lbl_ProgressReading.Text = Percent.ToString() + "%";
            // Self-test is shown as passed only when the value is exactly 1.
            if (Data[3] == 1) { pb_ReadingSt.Image = Properties.Resources.check_green; lbl_ReadingSt.Text = "Self Test :\r\nYes"; }
            else { pb_ReadingSt.Image = Properties.Resources.check_red; lbl_ReadingSt.Text = "Self Test :\r\nNo"; }

            if (IsDebug) { pgb_OthersSupport.Value = Percent / 2; }
            // The bar takes the elapsed milliseconds, not the percentage that goes to the label.
            pgr_ReadingOutput.Value = Convert.ToInt32(Data[0]);
        }
        /// <summary>
        /// Live tab: shows the current output and angle, turns the gyro image by the angle and
        /// scrolls two fixed-length charts.
        /// </summary>
        private void RefreshUI_LiveTab(double[] Data)
        {
            // Compensated output is in physical units (g or °/s); raw output is shown in LSB, and
            // so is the angle built from it.
            if (RunningDevice.OutputComp)
            {
                if (RunningDevice.Sensor.IsAccelero)
                    lbl_LiveOutput.Text = "Acceleration :\r\n" + Math.Round(Data[1], 1).ToString() + " g";
                else
                    lbl_LiveOutput.Text = "Rate :\r\n" + Math.Round(Data[1]).ToString() + " °/s";


                lbl_LiveInt.Text = "Angle :\r\n" + Math.Round(Data[4], 1).ToString() + " °";
            }
            else
            {
                if (RunningDevice.Sensor.IsAccelero)
                    lbl_LiveOutput.Text = "Acceleration :\r\n" + Math.Round(Data[1], 0).ToString() + " LSB";
                else
                    lbl_LiveOutput.Text = "Rate :\r\n" + Math.Round(Data[1], 0).ToString() + " LSB";


                lbl_LiveInt.Text = "Angle :\r\n" + Math.Round(Data[4], 0).ToString() + " LSB";
            }

            // RotationSense flips the sign of the displayed rotation only; the angle label keeps
            // its own sign.
            if (!RotationSense)
                RotationGypro(Convert.ToSingle(Data[4]));
            else
                RotationGypro(Convert.ToSingle(-Data[4]));

            // The series keep a fixed length, so each must hold at least one point before
            // RemoveAt(0).
            chart_LiveRate.Series["Series1"].Points.RemoveAt(0);
            chart_LiveTemp.Series["Series1"].Points.RemoveAt(0);

            chart_LiveRate.Series["Series1"].Points.AddXY(0, Data[1]);
            chart_LiveTemp.Series["Series1"].Points.AddXY(0, Data[2]);
        }
        /// <summary>
        /// Startup-time tab: adds each reported frame to the live plot.
        /// </summary>
        private void RefreshUI_OthersTab(double[] Data)
        {
            DateTime TempDate = Constants.REF_DATETIME.AddMilliseconds(Data[0]);


            // From the 50th point on, the label format and axis scale are also recalculated after
            // each add.
            if (chart_Startuptime.Series["Rate_Startup"].Points.Count >= 50)
            {
                chart_Startuptime.Series["Rate_Startup"].Points.AddXY(TempDate, Data[1]);
                chart_Startuptime.ChartAreas[0].AxisX.LabelStyle.Format = "ss.ff";
                chart_Startuptime.ChartAreas[0].RecalculateAxesScale();
            }
            else
            {
                chart_Startuptime.Series["Rate_Startup"].Points.AddXY(TempDate, Data[1]);
            }
        }
        #endregion

        #region CustomFunct

        #region Button
        //Output Raw/Cal
        private void Button_RAWCAL_TempOut_Click(object sender, EventArgs e)
        {
            // Toggles the temperature output: if calibrated now, it switches to raw, and the other
            // way round.
            this.Cursor = Cursors.WaitCursor;

            if (RunningDevice.TempCal)
                TOUT_SEL_0_SARA();
            else
                TOUT_SEL_1_SARA();

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Sends the temperature-output select command with argument "1", waiting the USB transfer
        /// delay after each line, then shows raw mode.
        /// </summary>
        public void TOUT_SEL_0_SARA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorToutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("1");
                Thread.Sleep(Constants.TRANSFERT_USB);


                Label_RAWCAL_TempOut.ForeColor = Constants.COLOR_GREY;
                Button_RAWCAL_TempOut.ForeColor = Constants.COLOR_GREY;

                Label_RAWCAL_TempOut.Text = "Raw temperature data on the output";
                Button_RAWCAL_TempOut.Text = "Raw";

                // The flag changes only after both writes succeed; ReadSensorOutput then stops
                // converting temperature to Celsius.
                RunningDevice.TempCal = false;
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same exchange with argument "2", selecting calibrated temperature output.
        /// </summary>
        public void TOUT_SEL_1_SARA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorToutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("2");
                Thread.Sleep(Constants.TRANSFERT_USB);


                Label_RAWCAL_TempOut.ForeColor = Constants.COLOR_BLUE;
                Button_RAWCAL_TempOut.ForeColor = Constants.COLOR_BLUE;

                Label_RAWCAL_TempOut.Text = "Calibrated temperature data on the output";
                Button_RAWCAL_TempOut.Text = "Calibrated";

                // From now on, decoded temperatures are converted with TempSF to Celsius.
                RunningDevice.TempCal = true;
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Temperature calibration
        private void Button_ReadTempCal_Click(object sender, EventArgs e)
        {
            // Reads the temperature calibration: after the command, the device answers with two
            // lines, gain first and then offset.
            this.Cursor = Cursors.WaitCursor;
            // Read in hexa
            if (!DecHex_Cal_SARA)
            {  
                try
                {
                    // The delay lets the device answer before ReadLine blocks on the port.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCalibration);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    TextBox_Gain.Text = SerialPort_Arduino.ReadLine();
                    TextBox_Offset.Text = SerialPort_Arduino.ReadLine();
                }
                catch (Exception EX)
                {
                    MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCalibration);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // In hex mode the decimal answer is parsed to Int64 and shown through ToHex; a
                    // reply that is not a number ends in the error box.
                    TextBox_Gain.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_Offset.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                }
                catch (Exception EX)
                {
                    MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.Cursor = Cursors.Default;
        }
        private void Button_WriteTempCal_Click(object sender, EventArgs e)
        {
            // Writes gain and offset from the two boxes, parsed in the base chosen by
            // DecHex_Cal_SARA.
            this.Cursor = Cursors.WaitCursor;
            // Empty boxes count as 0.
            if (string.IsNullOrEmpty(TextBox_Gain.Text)) TextBox_Gain.Text = "0";
            if (string.IsNullOrEmpty(TextBox_Offset.Text)) TextBox_Offset.Text = "0";


            long lTempOffset = 0;
            long lTempGain = 0;

            try
            {
                if (!DecHex_Cal_SARA)
                {
                    lTempOffset = Convert.ToInt64(TextBox_Offset.Text);
                    lTempGain = Convert.ToInt64(TextBox_Gain.Text);
                }
                else
                {
                    lTempOffset = FromHex(TextBox_Offset.Text);
                    lTempGain = FromHex(TextBox_Gain.Text);
                }
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }


            // Both values must fit in 12 bits, 0 to 4095; the non-short-circuit | still gives a
            // plain OR here.
            if (lTempOffset > 4095 | lTempOffset < 0)
            {
                MessageBox.Show("Error : Offset value should be comprised between 0 (0) and 4095 (FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            if (lTempGain > 4095 | lTempGain < 0)
            {
                MessageBox.Show("Error : Gain value should be comprised between 0 (0) and 4095 (FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }

            // A zero value is sent as -1; any other value is sent as its decimal text.
            if (lTempOffset == 0) lTempOffset = -1;
            if (lTempGain == 0) lTempGain = -1;

            try
            {
                // Command, then gain, then offset, each followed by the USB transfer delay; this
                // order is the one the read command answers in.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCalibration);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(lTempGain.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(lTempOffset.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Shown once the three writes have gone out without an exception; no reply is
                // read.
                FlatErrorAlert("succes", "Coefficients written !");
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }
            this.Cursor = Cursors.Default;
        }
        private void Button_DECHEX_TempCal_Click(object sender, EventArgs e)
        {
            // Converts both boxes between decimal and hex in place; empty boxes are treated as 0
            // first.
            if (string.IsNullOrEmpty(TextBox_Gain.Text)) TextBox_Gain.Text = "0";
            if (string.IsNullOrEmpty(TextBox_Offset.Text)) TextBox_Offset.Text = "0";
            // Saved so the gain box can be restored if a conversion fails.
            string gain = TextBox_Gain.Text;

            try
            {
                // Converts both boxes in place and flips the flag, so reads and writes parse them
                // in the new base. An offset that does not convert leaves the gain as it was too.
                if (!DecHex_Cal_SARA)
                {
                    TextBox_Gain.Text = ToHex(Convert.ToInt64(TextBox_Gain.Text));
                    TextBox_Offset.Text = ToHex(Convert.ToInt64(TextBox_Offset.Text));
                    Button_DECHEX_TempCal.Text = "DEC";
                    DecHex_Cal_SARA = true;
                }
                else
                {
                    TextBox_Gain.Text = FromHex(TextBox_Gain.Text).ToString();
                    TextBox_Offset.Text = FromHex(TextBox_Offset.Text).ToString();
                    Button_DECHEX_TempCal.Text = "HEX";
                    DecHex_Cal_SARA = false;
                }
            }
            catch (Exception EX)
            {
                TextBox_Gain.Text = gain;
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }
        }

        //Output Raw/Compensated
        private void Button_RAWCOMP_TempOut_Click(object sender, EventArgs e)
        {
            // Toggles the gyro output: raw switches to compensated, compensated to raw.
            this.Cursor = Cursors.WaitCursor;

            // The flag read here is set by the two methods below only after their writes succeed.
            if (!RunningDevice.OutputComp)
                GOUT_SEL_0_SARA();
            else
                GOUT_SEL_1_SARA();

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Sends the gyro-output select command with argument "1", which this code treats as
        /// compensated output.
        /// </summary>
        public void GOUT_SEL_0_SARA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorGoutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("1");
                Thread.Sleep(Constants.TRANSFERT_USB);


                Label_RAWCOMP_TempOut.ForeColor = Constants.COLOR_BLUE;
                Button_RAWCOMP_TempOut.ForeColor = Constants.COLOR_BLUE;

                Label_RAWCOMP_TempOut.Text = "Temperature compensated gyro data on the output";
                Button_RAWCOMP_TempOut.Text = "Compensated";

                // ReadSensorOutput now divides each count by the sensor SF, and the live tab shows
                // physical units.
                RunningDevice.OutputComp = true;
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same exchange with argument "2", selecting raw gyro output.
        /// </summary>
        public void GOUT_SEL_1_SARA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorGoutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("2");
                Thread.Sleep(Constants.TRANSFERT_USB);


                Label_RAWCOMP_TempOut.ForeColor = Constants.COLOR_GREY;
                Button_RAWCOMP_TempOut.ForeColor = Constants.COLOR_GREY;

                Label_RAWCOMP_TempOut.Text = "Gyro raw data on the output";
                Button_RAWCOMP_TempOut.Text = "Raw";

                // Outputs are now kept in LSB, and the accelerometer angle path divides by SF
                // itself.
                RunningDevice.OutputComp = false;
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion
    }
}
