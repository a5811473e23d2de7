/*
 * Connects the form to a sensor evaluation board over a serial port, identifies the board and the
 * sensor, and switches the UI between its connected and disconnected states. It also runs the side
 * menu, which shows one main panel at a time, and copies coefficient text into the MTP tab.
 * FormMain_Load puts every panel, label and picture into the disconnected state and starts a
 * thread-pool timer that calls CheckPort. PowerAction branches on the shared Power flag. When
 * Power is false it opens the port, reads the firmware reply, the sensor UID, the board version
 * and the product name line by line, builds RunningDevice, and shows the panel set for the
 * sensor's ASIC generation. When Power is true it stops acquisition or closes the port and
 * restores the disconnected UI. The menu handlers read Power and RunningDevice, so their labels
 * and acquisition behaviour depend on whether PowerAction has completed a connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using Evaluation_Tool.Sources_Files;
using Evaluation_Tool.Sources_Files.Class;
using Evaluation_Tool.Sources_Files.MainForm;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        #region Variables
        string nomFich = "";
        string[] TrimingFile = new string[84];
        string[] SystemRegister = new string[84];
        string[] SystemRegisterOriginalSARA = new string[84];
        bool RotationSense = true;
        bool AutoCalibration = true;
        /// <summary>
        /// Shown at the head of lbl_Power. PowerAction assigns it only in manual serial mode, so in
        /// automatic mode it keeps its earlier value, which is empty at start.
        /// </summary>
        string DeviceName = "";
        /// <summary>
        /// Port name used by PowerAction in automatic mode. PowerAction writes it only in manual
        /// mode, so in automatic mode the port opened is whatever name this field already holds.
        /// </summary>
        string ConnectedPortCom = "";

        private double[] Array_Rate = new double[3];
        private double[] DataRX_Gypro = new double[5];
        private double[] Outputs = new double[3000];
        private double[] x_buffer = new double[N_FIR];
        private string path = "";
        // The port-check timer, held by the form so that the GC does not reclaim it.
        private System.Threading.Timer timerItem;
        // Set while PowerAction retries a connection that overflowed, so that a retry that
        // overflows again is reported and not retried.
        private bool RetryingConnection;

        #endregion Variables

        #region Form Initilization

        public Main()
        {
            //
            // La méthode d 'initialisation de Windows Form Designer*
            //
            InitializeComponent();
        }
        /// <summary>
        /// Resets the form to its disconnected look and starts the port-check timer. The form is
        /// not connected yet, so Power and RunningDevice are not used here.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // This state object is passed to every CheckPort call. System.Threading.Timer runs
            // that callback on a thread-pool thread, not on the UI thread.
            StateObjClass stateObjClass = new StateObjClass();
            stateObjClass.TimerCanceled = false;
            stateObjClass.SomeValue = 1;

            // Create the delegate that invokes methods for the timer.
            TimerCallback timerDelegate = new TimerCallback(CheckPort);
            // Create a timer that signals the delegate to invoke CheckPort after one second,
            // and every 2 seconds thereafter.
            timerItem = new System.Threading.Timer(timerDelegate, stateObjClass, 1000, 2000); // It will start after 1 sec and then check after 2 sec
            // The form's field keeps the timer from the GC; the state holds it too.
            stateObjClass.TimerReference = timerItem;

            TopMost = false;
            flatAlertBox_Main.Visible = false;
            Label_RAWCOMP_TempOut.Visible = false;
            Label_RAWCAL_TempOut.Visible = false;

            Label_RAWCOMP_TempOut_SINA.Visible = false;
            Label_RAWCAL_TempOut_SINA.Visible = false;

            Label_TransferTab2to3.Text = "";
            Label_SlotsStatusA.Text = "";
            Label_SlotsStatusB.Text = "";
            Label_CompCoefficientsProgrammed.Text = "";
            Label_CalibCoefficientsProgrammed.Text = "";

            Label_TransferTab2to3_SINA.Text = "";
            Label_SlotsStatusA_SINA.Text = "";
            Label_SlotsStatusB_SINA.Text = "";
            Label_CompCoefficientsProgrammed_SINA.Text = "";
            Label_CalibCoefficientsProgrammed_SINA.Text = "";


            main_button6.Visible = false;
            main_button6.Enabled = false;
            // The reading panel is the start page, the same one that button1_Click shows.
            panel_main_1_reading.Visible = true;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            EnableUI(false, true);
            // Both register and MTP panel sets, _SINA and _SARA, start hidden. PowerAction shows
            // one set once the ASIC generation is known.
            Panel_SR1_SINA.Visible = false;
            Panel_SR2_SINA.Visible = false;
            Panel_SR1_SARA.Visible = false;
            Panel_SR2_SARA.Visible = false;
            Panel_MTP_Cal_SINA.Visible = false;
            Panel_MTP_Comp_SINA.Visible = false;
            Panel_MTP_Misc_SINA.Visible = false;
            Panel_MTP_Slots_SINA.Visible = false;
            Panel_MTP_Cal_SARA.Visible = false;
            Panel_MTP_Comp_SARA.Visible = false;
            Panel_MTP_Misc_SARA.Visible = false;
            Panel_MTP_Slots_SARA.Visible = false;
            // This is the collapsed menu state, blank text at width 60, which each MouseLeave
            // handler restores.
            main_button1.Text = "";
            main_button2.Text = "";
            main_button3.Text = "";
            main_button4.Text = "";
            main_button5.Text = "";
            main_button6.Text = "";
            main_button7.Text = "";
            main_button8.Text = "";
            main_button1.Width = 60;
            main_button2.Width = 60;
            main_button3.Width = 60;
            main_button4.Width = 60;
            main_button5.Width = 60;
            main_button6.Width = 60;
            main_button7.Width = 60;
            main_button8.Width = 60;
            // The charts start empty so that no points show before a connection.
            chart_ReadingOutput.Series[0].Points.Clear();
            chart_ReadingTemp.Series[0].Points.Clear();
            // The horizon images stay null until InitRoll or InitHeading loads the image set for
            // the connected sensor.
            pictureBox_FI_Horizon_Backgroung.Image = null;
            pictureBox_Horizon_Ball.Image = null;
            PictureBox_FI_Horizon_Level.Image = null;
            PictureBox_FI_Horizon_Mecha.Image = null;
        }
        #endregion Form Initilization

        #region Connection actions 
        /// <summary>
        /// Toggles the connection. With Power false it opens the port, checks the firmware reply,
        /// identifies the board and the sensor, and shows the UI for that sensor. With Power true
        /// it stops acquisition or closes the port and shows the disconnected UI. Power changes
        /// only at the end of each successful path, so any failure leaves the earlier state in
        /// place.
        /// </summary>
        private void PowerAction()
        {
            // Each exit sets the cursor back to Default: the early returns do it themselves, and
            // every other path reaches the reset at the end of the method.
            this.Cursor = Cursors.WaitCursor;
            if (Power == false)
            {

                // The label text is the only sign checked here for a missing board. The compare is
                // exact, so any other text passes, including "\r\nManual Mode" written by
                // cb_EnableSerial_CheckedChanged.
                if (lbl_Power.Text == "\r\nNo device")
                {
                    this.FlatErrorAlert("error", "No Arduino board connected to your computer.");
                    this.Cursor = Cursors.Default;
                    return;
                }
                // In manual mode a port name is needed. In automatic mode the empty combo box is
                // ignored and ConnectedPortCom is used instead.
                if (string.IsNullOrEmpty(fcb_SerialPort.Text) && cb_EnableSerial.Checked)
                {
                    this.FlatErrorAlert("error", "Error : No serial port selected.");
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    // This closes a port left open by an earlier attempt. For example, a failed
                    // firmware check returns with the port still open, and the next call closes it
                    // here before the port is set up again.
                    if (SerialPort_Arduino.IsOpen)
                    {
                        SerialPort_Arduino.DiscardInBuffer();
                        SerialPort_Arduino.DiscardOutBuffer();
                        SerialPort_Arduino.Close();
                    }
                    // Manual mode takes the port and speed from the UI controls. Automatic mode
                    // takes ConnectedPortCom and the Baudrate value.
                    if (cb_EnableSerial.Checked)
                    {
                        ConnectedPortCom = fcb_SerialPort.Text;
                        DeviceName = "Manual Serial Port - " + ConnectedPortCom;
                        SerialPort_Arduino.PortName = ConnectedPortCom;
                        // The decimal from the up-down control is cast to int, which drops any
                        // fraction.
                        SerialPort_Arduino.BaudRate = (int)nud_Baudrate.Value;
                    }
                    else
                    {
                        SerialPort_Arduino.PortName = ConnectedPortCom;
                        SerialPort_Arduino.BaudRate = Baudrate;
                    }
                    SerialPort_Arduino.Encoding = System.Text.Encoding.Default;
                    SerialPort_Arduino.RtsEnable = true;
                    SerialPort_Arduino.DtrEnable = true;
                    SerialPort_Arduino.Parity = Parity.None;
                    SerialPort_Arduino.StopBits = StopBits.One;
                    // WriteLine appends CR LF to each command, and ReadLine returns the text up to
                    // CR LF. This is why each reply below is a single line.
                    SerialPort_Arduino.NewLine = "\r\n";
                    SerialPort_Arduino.Open();
                    // Bytes received before or during Open are discarded, so the first ReadLine
                    // sees only the reply to the firmware query.
                    SerialPort_Arduino.DiscardInBuffer();
                    SerialPort_Arduino.DiscardOutBuffer();
                    // Each fixed wait gives the board time to answer before the read. It runs on
                    // the UI thread, so the form does not respond while it waits.
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    lbl_Power.Text = DeviceName + "\n\rConnected !";
                    lbl_Power.ForeColor = Constants.COLOR_BLUE;
                    // Each exchange writes one command, waits, then reads one line. ReadLine
                    // blocks until a full line arrives or the port's read timeout expires. A
                    // timeout throws TimeoutException, which the general catch below turns into
                    // the connection message.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_lantelixFirmwareVersion);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // The reply must equal the expected firmware string exactly. On a mismatch the
                    // method returns with Power still false and the port still open.
                    if (SerialPort_Arduino.ReadLine() != Constants.ASSIOCIATED_FW)
                    {
                        this.FlatErrorAlert("error", "Error : No correct firmware/sketch");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // The three queries run in a fixed order (UID, board version, product name).
                    // Each ReadLine takes the next line, so the order of the write/read pairs must
                    // not change.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorUID);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    String TmpPartID = SerialPort_Arduino.ReadLine();

                    SerialPort_Arduino.WriteLine(Constants.SPICMD_EVBVersion); //Read EVB version
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    String EVB_Version = SerialPort_Arduino.ReadLine();

                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorProductName);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    String TmpReferenceName = SerialPort_Arduino.ReadLine();

                    List<Sensor> AllSensors = Products_List.InitInertialProducts();
                    List<EVB> AllEvbs = Products_List.InitEvbProducts();

                    // Find returns null when no sensor has that name. The .Series access then
                    // throws NullReferenceException, which ends in the general catch with the
                    // connection message. The same applies to an unknown board version once
                    // _selectedEvb is used.
                    Sensor _selectedProduct = AllSensors.Find(x => x.Name == TmpReferenceName);
                    EVB _selectedEvb = AllEvbs.Find(x => x.RefVersion == EVB_Version);
                    Products_List.GetProductsbySeries(_selectedProduct.Series);

                    // The dialog is built from the detected sensor's series and blocks until the
                    // user picks a product.
                    frmSelectProduct _SelectProduct = new frmSelectProduct(_selectedProduct.Series);
                    _SelectProduct.ShowDialog();
                    string _productReference = _SelectProduct.SelectedProduct;
                    // The sensor is looked up again by the name the user chose, so RunningDevice
                    // is built from the user's choice and not from the name the board reported.
                    _selectedProduct = AllSensors.Find(x => x.Name == _productReference);
                    _SelectProduct.Close();


                    // RunningDevice is set before any of the UI setup below, because
                    // InitRoll/InitHeading, the panel choice and the status label all read it.
                    RunningDevice = new Device(_selectedProduct, _selectedEvb, TmpPartID, true, false);

                    gb_OthersStartupTime.Enabled = RunningDevice.Evb.StartupMeasureEnabled;

                    EnableUI(true, true);
                    //Setting the horizon location.
                    pictureBox_FI_Horizon_Backgroung.Location = pictureBox_FI_Background.Location;
                    pictureBox_Horizon_Ball.Location = pictureBox_FI_Background.Location;
                    PictureBox_FI_Horizon_Level.Location = pictureBox_FI_Background.Location;
                    PictureBox_FI_Horizon_Mecha.Location = pictureBox_FI_Background.Location;

                    //Set output llimit compensation by default
                    RunningDevice.OutputComp = true;
                    // Output compensation is on and temperature calibration is off at each new
                    // connection.
                    RunningDevice.TempCal = false;
                    //Set the Live Gimbal Info by default
                    if (RunningDevice.Sensor.IsAccelero)
                    {
                        lbl_ReadingOutput.Text = "Acceleration Output (g) :";
                        lbl_ReadingTemp.Text = "Temperature Output (LSB)";
                        InitRoll();
                    }
                    else
                    {
                        lbl_ReadingOutput.Text = "Rate Output (°/s) :";
                        lbl_ReadingTemp.Text = "Temperature Output (LSB)";
                        InitHeading();
                    }
                    //check the version of the ASIC
                    //if NEW
                    if (RunningDevice.Sensor.ASIC.isNewGen)
                    {
                        Panel_SR1_SINA.Visible = true;
                        Panel_SR2_SINA.Visible = true;

                        Panel_MTP_Misc_SINA.Visible = true;
                        Panel_MTP_Slots_SINA.Visible = true;
                        Panel_MTP_Cal_SINA.Visible = true;
                        Panel_MTP_Comp_SINA.Visible = true;

                        Panel_SR1_SARA.Visible = false;
                        Panel_SR2_SARA.Visible = false;

                        Panel_MTP_Cal_SARA.Visible = false;
                        Panel_MTP_Comp_SARA.Visible = false;
                        Panel_MTP_Misc_SARA.Visible = false;
                        Panel_MTP_Slots_SARA.Visible = false;

                        GOUT_SEL_1_SINA();
                        TOUT_SEL_0_SINA();
                    }
                    else //Old
                    {
                        Panel_SR1_SARA.Visible = true;
                        Panel_SR2_SARA.Visible = true;

                        Panel_MTP_Cal_SARA.Visible = true;
                        Panel_MTP_Comp_SARA.Visible = true;
                        Panel_MTP_Misc_SARA.Visible = true;
                        Panel_MTP_Slots_SARA.Visible = true;

                        Panel_SR1_SINA.Visible = false;
                        Panel_SR2_SINA.Visible = false;

                        Panel_MTP_Misc_SINA.Visible = false;
                        Panel_MTP_Slots_SINA.Visible = false;
                        Panel_MTP_Cal_SINA.Visible = false;
                        Panel_MTP_Comp_SINA.Visible = false;

                        GOUT_SEL_0_SARA();
                        TOUT_SEL_0_SARA();
                    }
                    // For example, in manual mode on COM3 the label reads "Manual Serial Port -
                    // COM3", then the board name, then "series / name : UID", then "Connected !",
                    // each on its own line.
                    lbl_Power.Text = DeviceName + "\r\n" + RunningDevice.Evb.Name + "\r\n" + RunningDevice.Sensor.Series + " / " + RunningDevice.Sensor.Name + " : " + RunningDevice.Uid + "\r\nConnected !";

                    // Live sensor parameters for display
                    chart_LiveRate.Visible = true;
                    chart_LiveTemp.Visible = true;
                    InitAllCharts();
                    Label_RAWCOMP_TempOut.Visible = true;
                    Label_RAWCAL_TempOut.Visible = true;
                    Label_RAWCOMP_TempOut_SINA.Visible = true;
                    Label_RAWCAL_TempOut_SINA.Visible = true;
                    PictureBox_ST_Analog.Visible = true;
                    PictureBox_ST_Logic.Visible = true;
                    pb_ReadingSt.Visible = true;
                    lbl_ReadingSt.Text = "Self Test :\r\nNo reading";
                    pb_Power.Image = Properties.Resources.toggle_poweron;
                    PictureBox_ST_Analog.Image = Properties.Resources.check_blue;
                    PictureBox_ST_Logic.Image = Properties.Resources.check_blue;
                    // Both the connect and disconnect paths start Timer4. They differ only in its
                    // interval, 340 ms here and 300 ms on disconnect.
                    Timer4.Interval = 340;
                    Timer4.Enabled = true;
                    // Power is set only after all the setup above has succeeded. The retry in the
                    // OverflowException catch checks Power to see whether a connection attempt
                    // worked.
                    Power = true;
                    // The record file name, directory box and browse button are enabled only when
                    // recording is ticked.
                    tb_ReadingFileName.Enabled = cb_ReadingRecord.Checked;
                    tb_ReadingDirectory.Enabled = cb_ReadingRecord.Checked;
                    btn_ReadingDirectory.Enabled = cb_ReadingRecord.Checked;
                    AskPoweroff = false;
                    //If compass plane was opened while opening Power, maximize it agin.
                    if (panel_main_5_compass_plane.Visible)
                    {
                        main_button5.PerformClick();
                    }
                }
                catch (OverflowException) when (!RetryingConnection)
                {
                    //Do not display Exception message due to serial port error only: the
                    //connection is tried again, twice at most; an overflow in a retry is shown
                    //by the catch below.
                    RetryingConnection = true;
                    // The retry calls this method again while Power is still false. If that call
                    // connects, Power becomes true and the second call is skipped.
                    // RetryingConnection stays set through both calls, so an overflow inside them
                    // falls to the general catch. The flag is cleared afterwards so that the next
                    // click can retry once more.
                    PowerAction();
                    // Two waits pass before Power is checked for the second attempt.
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    if (!Power) PowerAction();
                    RetryingConnection = false;
                }
                catch (Exception)
                {
                    // Every failure other than a first OverflowException ends here: a read
                    // timeout, an unknown product or board, a port that cannot be opened, or an
                    // overflow during a retry. The cursor is
                    // reset here because the shared reset at the end is also reached.
                    this.Cursor = Cursors.Default;
                    // This box is shown for every failure, not only a firmware mismatch, because
                    // the catch cannot tell the causes apart.
                    MessageBox.Show(
                        "Please, make sure that you have connected the Arduino board to your " +
                        "computer with the correct firmware (sketch) version. The evaluation " +
                        "tool software can only work with the Evaluation Tool firmware 24 version.",
                        "Error during the connexion with the Arduino Board",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                try
                {
                    // While acquisition runs, cancellation is only requested and the port is left
                    // as it is. AskPoweroff records that a power-off was asked during acquisition.
                    if (BackgroundWorker_GyproAcquisition.IsBusy == true)
                    {
                        // CancelAsync throws InvalidOperationException when the worker does not
                        // support cancellation. That exception ends in the outer catch, which
                        // shows the alert and leaves Power true.
                        BackgroundWorker_GyproAcquisition.CancelAsync();
                        BackgroundWorker_GyproAcquisition.Dispose();
                        AskPoweroff = true;
                    }
                    else
                    {
                        try
                        {
                            // The port is closed only when it is open and not flagged as
                            // disconnected, but it is disposed in either case. The empty catch
                            // lets the UI reset below run even if closing fails.
                            if ((SerialPort_Arduino.IsOpen && ArduinoDisconnected == false))
                            {
                                SerialPort_Arduino.DiscardInBuffer();
                                SerialPort_Arduino.DiscardOutBuffer();
                                SerialPort_Arduino.Close();
                            }
                            SerialPort_Arduino.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // The disconnected UI is applied on both paths, including the one where the
                    // worker was only asked to cancel.
                    chart_ReadingOutput.Series[0].Points.Clear();
                    chart_ReadingTemp.Series[0].Points.Clear();
                    chart_LiveRate.Visible = false;
                    chart_LiveTemp.Visible = false;
                    pgr_ReadingOutput.Value = 0;
                    lbl_Power.ForeColor = Constants.COLOR_GREY;
                    lbl_Power.Text = DeviceName + "\r\nDisconnected !";
                    EnableUI(false, true);
                    lbl_ReadingSt.Text = "Self Test :";
                    panel_main_1_reading.Enabled = false;
                    panel_main_5_compass_plane.Enabled = false;
                    pb_Power.Image = Properties.Resources.toggle_poweroff;
                    Timer4.Interval = 300;
                    Timer4.Enabled = true;
                    // Power becomes false only after the whole reset. If an exception occurs
                    // earlier, Power stays true and the UI may be partly reset.
                    Power = false;
                }
                catch (Exception x)
                {
                    this.FlatErrorAlert("error", x.Message);
                }
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// The power picture and the power button both go through PowerAction, so each one toggles
        /// the connection.
        /// </summary>
        private void PictureBox_Power_Click(object sender, EventArgs e)
        {
            PowerAction();
        }

        private void Button_Power_Click(object sender, EventArgs e)
        {
            PowerAction();
        }

        #endregion Connection actions

        #region Menu choice panels
        /// <summary>
        /// Each menu click shows one of the seven main panels and hides the other six. When
        /// connected, every panel except compass/plane stops free acquisition, so leaving the
        /// compass/plane panel stops the live stream.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = true;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            if (Power) StopFreeAcquisition();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = true;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            if (Power) StopFreeAcquisition();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = true;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            if (Power) StopFreeAcquisition();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = true;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            if (Power) StopFreeAcquisition();
        }

        /// <summary>
        /// This is the only panel that starts free acquisition, and only while Power is true.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = true;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = false;
            if (Power) LaunchFreeAcquisition();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = true;
            panel_main_7_settings.Visible = false;
            if (Power) StopFreeAcquisition();
        }

        private void main_button7_Click(object sender, EventArgs e)
        {
            panel_main_1_reading.Visible = false;
            panel_main_2_SR.Visible = false;
            panel_main_3_MTP.Visible = false;
            panel_main_4_others.Visible = false;
            panel_main_5_compass_plane.Visible = false;
            panel_main_6_developper.Visible = false;
            panel_main_7_settings.Visible = true;
            if (Power) StopFreeAcquisition();
        }

        /// <summary>
        /// On hover the button widens and shows its title after leading spaces, which keep the text
        /// clear of the button's icon area. The title depends on RunningDevice: before the first
        /// connection, when RunningDevice is null, it shows the combined label.
        /// </summary>
        private void main_button1_MouseEnter(object sender, EventArgs e)
        {
            if (RunningDevice != null)
            {
                if (RunningDevice.Sensor.IsAccelero)
                {
                    main_button1.Width = 160;
                    main_button1.Text = "                 Reading AXO®";
                }
                else
                {
                    main_button1.Width = 175;
                    main_button1.Text = "                 Reading GYPRO®";
                }
            }
            else
            {
                main_button1.Width = 215;
                main_button1.Text = "                 Reading GYPRO / AXO°";
            }
        }

        /// <summary>
        /// Returns to the collapsed state set in FormMain_Load.
        /// </summary>
        private void main_button1_MouseLeave(object sender, EventArgs e)
        {
            main_button1.Text = "";
            main_button1.Width = 60;
        }


        /// <summary>
        /// The remaining hover pairs follow the same pattern, with a fixed width for each title and
        /// width 60 with blank text on leave.
        /// </summary>
        private void main_button2_MouseEnter(object sender, EventArgs e)
        {
            main_button2.Width = 175;
            main_button2.Text = "                 System Register";
        }

        private void main_button2_MouseLeave(object sender, EventArgs e)
        {
            main_button2.Width = 60;
            main_button2.Text = "";
        }

        private void main_button3_MouseEnter(object sender, EventArgs e)
        {
            main_button3.Width = 235;
            main_button3.Text = "                 Multi-Time-Programmable";
        }

        private void main_button3_MouseLeave(object sender, EventArgs e)
        {
            main_button3.Width = 60;
            main_button3.Text = "";
        }

        private void main_button4_MouseEnter(object sender, EventArgs e)
        {
            main_button4.Width = 112;
            main_button4.Text = "                 Others";
        }

        private void main_button4_MouseLeave(object sender, EventArgs e)
        {
            main_button4.Width = 60;
            main_button4.Text = "";
        }

        /// <summary>
        /// Like main_button1, the title follows the sensor type: roll for an accelerometer, heading
        /// otherwise, and both before any connection.
        /// </summary>
        private void main_button5_MouseEnter(object sender, EventArgs e)
        {
            if (RunningDevice != null)
            {
                if (RunningDevice.Sensor.IsAccelero)
                {
                    main_button5.Width = 100;
                    main_button5.Text = "                 Roll";
                }
                else
                {
                    main_button5.Width = 120;
                    main_button5.Text = "                 Heading";
                }
            }
            else
            {
                main_button5.Width = 165;
                main_button5.Text = "                 Roll / Heading";
            }
        }

        private void main_button5_MouseLeave(object sender, EventArgs e)
        {
            main_button5.Width = 60;
            main_button5.Text = "";
        }

        private void main_button6_MouseEnter(object sender, EventArgs e)
        {
            main_button6.Width = 150;
            main_button6.Text = "                 Developper";
        }

        private void main_button6_MouseLeave(object sender, EventArgs e)
        {
            main_button6.Width = 60;
            main_button6.Text = "";
        }

        private void main_button7_MouseEnter(object sender, EventArgs e)
        {
            main_button7.Width = 123;
            main_button7.Text = "                 Settings";
        }

        private void main_button7_MouseLeave(object sender, EventArgs e)
        {
            main_button7.Width = 60;
            main_button7.Text = "";
        }

        private void main_button8_MouseEnter(object sender, EventArgs e)
        {
            main_button8.Width = 154;
            main_button8.Text = "                 About / Help";
        }

        private void main_button8_MouseLeave(object sender, EventArgs e)
        {
            main_button8.Width = 60;
            main_button8.Text = "";
        }

        /// <summary>
        /// The about dialog is modal, so the main form waits until it closes.
        /// </summary>
        private void main_button8_Click(object sender, EventArgs e)
        {
            AboutLantelix _aboutLantelix = new AboutLantelix();
            _aboutLantelix.ShowDialog();
        }

        #endregion Menu choice panels

        #region Triming Actions (Charge and generate trim file)

        /// <summary>
        /// A click flips the track bar between 0 and 1. Any value other than 1 becomes 1.
        /// </summary>
        private void flatTrackBar_ChartEnable_Click(object sender, EventArgs e)
        {
            if (ftb_ChartEnable.Value == 1)
            {
                ftb_ChartEnable.Value = 0;
            }
            else
            {
                ftb_ChartEnable.Value = 1;
            }
        }

        private void flatTrackBar_autocalibration_Click(object sender, EventArgs e)
        {
            if (ftb_Autocalibration.Value == 1)
            {
                ftb_Autocalibration.Value = 0;
            }
            else
            {
                ftb_Autocalibration.Value = 1;
            }
        }

        /// <summary>
        /// Loads the heading images, clears the background and ball images, then nests the four
        /// horizon boxes. Each box becomes the parent of the next, so they draw stacked over the
        /// background. PowerAction must first place every box at the background's location, or the
        /// subtraction below shifts them.
        /// </summary>
        private void InitHeading()
        {
            gb_LiveObject.Text = "Heading";
            pictureBox_FI_Horizon_Backgroung.Image = null;
            pictureBox_Horizon_Ball.Image = null;
            PictureBox_FI_Horizon_Level.Image = Properties.Resources.heading_yaw;
            PictureBox_FI_Horizon_Mecha.Image = Properties.Resources.heading_mecha_circle;

            //Horizon Back
            pictureBox_FI_Horizon_Backgroung.Parent = pictureBox_FI_Background;
            // The new location is the old one minus the background's location, for example
            // (100,50) - (100,50) = (0,0). Each nested box is offset by the background's location,
            // not by its parent's location.
            pictureBox_FI_Horizon_Backgroung.Location = new Point((pictureBox_FI_Horizon_Backgroung.Location.X - pictureBox_FI_Background.Location.X), pictureBox_FI_Horizon_Backgroung.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Ball
            pictureBox_Horizon_Ball.Parent = pictureBox_FI_Horizon_Backgroung;
            pictureBox_Horizon_Ball.Location = new Point((pictureBox_Horizon_Ball.Location.X - pictureBox_FI_Background.Location.X), pictureBox_Horizon_Ball.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Level
            PictureBox_FI_Horizon_Level.Parent = pictureBox_Horizon_Ball;
            PictureBox_FI_Horizon_Level.Location = new Point((PictureBox_FI_Horizon_Level.Location.X - pictureBox_FI_Background.Location.X), PictureBox_FI_Horizon_Level.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Mecha
            PictureBox_FI_Horizon_Mecha.Visible = false;
            PictureBox_FI_Horizon_Mecha.Parent = PictureBox_FI_Horizon_Level;
            PictureBox_FI_Horizon_Mecha.Location = new Point(PictureBox_FI_Horizon_Mecha.Location.X - pictureBox_FI_Background.Location.X, PictureBox_FI_Horizon_Mecha.Location.Y - pictureBox_FI_Background.Location.Y);
        }

        /// <summary>
        /// Works like InitHeading, but loads the four roll images and titles the group "Roll". The
        /// nesting and the location arithmetic are the same.
        /// </summary>
        private void InitRoll()
        {
            gb_LiveObject.Text = "Roll";
            pictureBox_FI_Horizon_Backgroung.Image = Properties.Resources.horizon_back;
            pictureBox_Horizon_Ball.Image = Properties.Resources.horizon_ball;
            PictureBox_FI_Horizon_Level.Image = Properties.Resources.horizon_circle;
            PictureBox_FI_Horizon_Mecha.Image = Properties.Resources._horizon_mecha_circle;

            //Horizon Back
            pictureBox_FI_Horizon_Backgroung.Parent = pictureBox_FI_Background;
            pictureBox_FI_Horizon_Backgroung.Location = new Point((pictureBox_FI_Horizon_Backgroung.Location.X - pictureBox_FI_Background.Location.X), pictureBox_FI_Horizon_Backgroung.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Ball
            pictureBox_Horizon_Ball.Parent = pictureBox_FI_Horizon_Backgroung;
            pictureBox_Horizon_Ball.Location = new Point((pictureBox_Horizon_Ball.Location.X - pictureBox_FI_Background.Location.X), pictureBox_Horizon_Ball.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Level
            PictureBox_FI_Horizon_Level.Parent = pictureBox_Horizon_Ball;
            PictureBox_FI_Horizon_Level.Location = new Point((PictureBox_FI_Horizon_Level.Location.X - pictureBox_FI_Background.Location.X), PictureBox_FI_Horizon_Level.Location.Y - pictureBox_FI_Background.Location.Y);
            //Horizon Mecha
            PictureBox_FI_Horizon_Mecha.Visible = false;
            PictureBox_FI_Horizon_Mecha.Parent = PictureBox_FI_Horizon_Level;
            PictureBox_FI_Horizon_Mecha.Location = new Point(PictureBox_FI_Horizon_Mecha.Location.X - pictureBox_FI_Background.Location.X, PictureBox_FI_Horizon_Mecha.Location.Y - pictureBox_FI_Background.Location.Y);
        }

        /// <summary>
        /// Ticking the box writes "\r\nManual Mode" into lbl_Power, which also gets past
        /// PowerAction's "No device" check. Unticking leaves the label unchanged. The port combo
        /// and the baud control are editable only in manual mode.
        /// </summary>
        private void cb_EnableSerial_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_EnableSerial.Checked)
            {
                lbl_Power.Text = "\r\nManual Mode";
            }
            fcb_SerialPort.Enabled = cb_EnableSerial.Checked;
            nud_Baudrate.Enabled = cb_EnableSerial.Checked;
        }

        #endregion Triming Actions (Charge and generate trim file)

        #region Coefficients calculations

        /// <summary>
        /// Copies the calibration and compensation coefficients into the MTP tab. It converts them
        /// from hex when the source flags say they are hex, then shows "Done !" and starts Timer1.
        /// </summary>
        private void Button_CoeffTab2_Click(object sender, EventArgs e)
        {
            // The MTP compensation display flag is reset to false and its button text to "HEX"
            // before the copy.
            Button_DECHEX_MTP.Text = "HEX";
            DecHex_Comp_MTP_SARA = false;

            #region Coefficient Tab - Checking none-empty values
            // Empty fields become "0" before the copy, so FromHex and the MTP boxes never receive
            // an empty string. The "0" stays visible in the source box.
            if (string.IsNullOrEmpty(TextBox_SF0.Text))
                { TextBox_SF0.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_SF1.Text))
                { TextBox_SF1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_SF2.Text))
                { TextBox_SF2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B0.Text))
                { TextBox_B0.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B1.Text))
                { TextBox_B1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B2.Text))
                { TextBox_B2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_TMID.Text))
                { TextBox_TMID.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_Gain.Text))
                { TextBox_Gain.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_Offset.Text))
                { TextBox_Offset.Text = "0"; }
            #endregion
            try
            {

                #region Coefficient Tab - Filling MTP Tab automatically & Converting data type
                // Gain and offset follow DecHex_Cal_SARA, while the seven compensation values
                // follow DecHex_Comp_SARA, so the two groups are converted independently.
                if (!DecHex_Cal_SARA)
                {
                    TextBox_MTP_Gain.Text = TextBox_Gain.Text;
                    TextBox_MTP_Offset.Text = TextBox_Offset.Text;
                }
                else
                {
                    TextBox_MTP_Gain.Text = FromHex(TextBox_Gain.Text).ToString();
                    TextBox_MTP_Offset.Text = FromHex(TextBox_Offset.Text).ToString();
                }

                if (!DecHex_Comp_SARA)
                {
                    TextBox_MTP_SF0.Text = TextBox_SF0.Text;
                    TextBox_MTP_SF1.Text = TextBox_SF1.Text;
                    TextBox_MTP_SF2.Text = TextBox_SF2.Text;
                    TextBox_MTP_B0.Text = TextBox_B0.Text;
                    TextBox_MTP_B1.Text = TextBox_B1.Text;
                    TextBox_MTP_B2.Text = TextBox_B2.Text;
                    TextBox_MTP_TMID.Text = TextBox_TMID.Text;
                }
                else
                {
                    TextBox_MTP_SF0.Text = FromHex(TextBox_SF0.Text).ToString();
                    TextBox_MTP_SF1.Text = FromHex(TextBox_SF1.Text).ToString();
                    TextBox_MTP_SF2.Text = FromHex(TextBox_SF2.Text).ToString();
                    TextBox_MTP_B0.Text = FromHex(TextBox_B0.Text).ToString();
                    TextBox_MTP_B1.Text = FromHex(TextBox_B1.Text).ToString();
                    TextBox_MTP_B2.Text = FromHex(TextBox_B2.Text).ToString();
                    TextBox_MTP_TMID.Text = FromHex(TextBox_TMID.Text).ToString();
                }
                #endregion

            }
            catch (Exception bug)
            {
                // An exception stops the copy partway. For example, if SF1 holds text FromHex
                // rejects, SF0's MTP box is already filled while SF1 through TMID keep their old
                // text, and "Done !" is not shown.
                MessageBox.Show(bug.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Cursor = Cursors.Default;
                return;
            }

            // Tab Transfert : done
            Label_TransferTab2to3.Text = "Done !";
            Timer1.Enabled = true;
        }

        #endregion Coefficients calculations
    }
}
