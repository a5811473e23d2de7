/*
 * Code-behind state and handlers for the main evaluation window, which drives a sensor through a
 * serial link. Init_FreeCompass switches the form into free acquisition. RotationGypro draws a
 * horizon gauge whose background turns about its centre under a fixed overlay. DatasFiltering runs
 * each new sample through a 25-tap FIR filter, using a circular buffer and index fields kept
 * between calls. Button_PhaseRead_Click reads one status register from the device over the serial
 * port and pulls a 6-bit demodulation-phase field out of the reply; the register and bit position
 * depend on the running device's ASIC generation.
 */
using Evaluation_Tool.Sources_Files.Class;
using FlatUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        #region CONTROLS
        private IContainer components;
        internal FolderBrowserDialog FolderBrowserDialog_Write;
        internal OpenFileDialog OpenFileDialog_Write;
        internal System.Windows.Forms.Timer Timer4;
        internal BackgroundWorker BackgroundWorker_GyproAcquisition;
        internal ToolTip ToolTip1;
        internal System.Windows.Forms.Timer Timer1;
        internal FolderBrowserDialog FolderBrowserDialog1;
        /// <summary>
        /// Serial link used by the phase read. Each exchange is a command line, then a register
        /// number line, then one reply line holding a decimal number.
        /// </summary>
        internal SerialPort SerialPort_Arduino;
        internal GroupBox gb_RS422;
        internal Label Label46;
        internal Label Label53;
        internal Label lbl_Power;
        internal PictureBox pb_Power;
        internal Button Button_Power;
        internal GroupBox gb_Reading3;
        internal PictureBox pb_ReadingSt;
        internal Label lbl_ReadingSt;
        internal GroupBox gb_Reading1;
        internal Label lbl_ProgressReading;
        internal Button btn_ReadingOutput;
        internal Label Label2;
        internal GroupBox gb_Reading2;
        internal Button btn_ReadingDirectory;
        internal Label Label19;
        internal TextBox tb_ReadingDirectory;
        internal Label Label18;
        internal TextBox tb_ReadingFileName;
        internal Label lbl_ReadingOutput;
        internal Label lbl_ReadingTemp;
        internal Chart chart_ReadingOutput;
        internal GroupBox GroupBox_SR1;
        internal Panel Panel_SR1_SINA;
        internal Label Label51;
        internal TextBox TextBox_V0;
        internal Label Label52;
        internal TextBox TextBox_BNULL;
        internal TextBox TextBox_DSCALE;
        internal TextBox TextBox_BSCALE;
        internal TextBox TextBox_DNULL;
        internal TextBox TextBox_ASCALE;
        internal Label Label49;
        internal TextBox TextBox_S0;
        internal Label Label50;
        internal TextBox TextBox_ANULL;
        internal TextBox TextBox_CSCALE;
        internal TextBox TextBox_VTEMP0;
        internal TextBox TextBox_CNULL;
        internal Label Label45;
        internal Button Button_DECHEX_TempComp_SINA;
        internal Label Label44;
        internal GroupBox GroupBox24;
        internal Label Label_RAWCOMP_TempOut_SINA;
        internal Button Button_RAWCOMP_TempOut_SINA;
        internal Label Label43;
        internal Button Button_ReadTempComp_SINA;
        internal Label Label42;
        internal Button Button_WriteTempComp_SINA;
        internal Label Label41;
        internal Label Label39;
        internal Label Label40;
        internal Panel Panel_SR1_SARA;
        internal Button Button_DECHEX_TempComp;
        internal GroupBox GroupBox_Comp;
        internal Label Label_RAWCOMP_TempOut;
        internal Button Button_RAWCOMP_TempOut;
        internal Button Button_ReadTempComp;
        internal Button Button_WriteTempComp;
        internal Label Label14;
        internal Label Label13;
        internal Label Label12;
        internal Label Label11;
        internal Label Label10;
        internal Label Label9;
        internal Label Label8;
        internal TextBox TextBox_TMID;
        internal TextBox TextBox_SF0;
        internal TextBox TextBox_SF1;
        internal TextBox TextBox_B0;
        internal TextBox TextBox_B1;
        internal TextBox TextBox_B2;
        internal TextBox TextBox_SF2;
        internal GroupBox GroupBox_SR2;
        internal Panel Panel_SR2_SINA;
        internal Button Button_DECHEX_TempCal_SINA;
        internal GroupBox GroupBox26;
        internal Label Label_RAWCAL_TempOut_SINA;
        internal Button Button_RAWCAL_TempOut_SINA;
        internal Button Button_ReadTempCal_SINA;
        internal Button Button_WriteTempCal_SINA;
        internal Label Label47;
        internal Label Label48;
        internal TextBox TextBox_Gain_SINA;
        internal TextBox TextBox_Offset_SINA;
        internal Panel Panel_SR2_SARA;
        internal Button Button_DECHEX_TempCal;
        internal GroupBox GroupBox3;
        internal Label Label_RAWCAL_TempOut;
        internal Button Button_RAWCAL_TempOut;
        internal Button Button_ReadTempCal;
        internal Button Button_WriteTempCal;
        internal Label Label6;
        internal Label Label4;
        internal TextBox TextBox_Gain;
        internal TextBox TextBox_Offset;
        internal GroupBox GroupBox_MTP4;
        internal Panel Panel_MTP_Cal_SINA;
        internal Label Label_CalibCoefficientsProgrammed_SINA;
        internal Button Button_Prog_Calibration_MTP_SINA;
        internal TextBox TextBox_MTP_Gain_SINA;
        internal Label Label64;
        internal Label Label63;
        internal TextBox TextBox_MTP_Offset_SINA;
        internal Panel Panel_MTP_Cal_SARA;
        internal Label Label_CalibCoefficientsProgrammed;
        internal TextBox TextBox_MTP_Offset;
        internal TextBox TextBox_MTP_Gain;
        internal Label Label32;
        internal Button Button_Prog_Calibration_MTP;
        internal Label Label31;
        internal GroupBox GroupBox_MTP3;
        internal Panel Panel_MTP_Comp_SINA;
        internal Label Label55;
        internal TextBox TextBox_MTP_CNULL;
        internal Label Label56;
        internal Label Label_CompCoefficientsProgrammed_SINA;
        internal TextBox TextBox_MTP_DSCALE;
        internal Button Button_Prog_Compensation_MTP_SINA;
        internal TextBox TextBox_MTP_DNULL;
        internal TextBox TextBox_MTP_BNULL;
        internal Label Label57;
        internal TextBox TextBox_MTP_BSCALE;
        internal Label Label58;
        internal TextBox TextBox_MTP_ASCALE;
        internal TextBox TextBox_MTP_CSCALE;
        internal TextBox TextBox_MTP_S0;
        internal TextBox TextBox_MTP_ANULL;
        internal Label Label59;
        internal TextBox TextBox_MTP_V0;
        internal Label Label60;
        internal TextBox TextBox_MTP_VTEMP0;
        internal Label Label61;
        internal Label Label68;
        internal Label Label65;
        internal Label Label67;
        internal Label Label66;
        internal Panel Panel_MTP_Comp_SARA;
        internal Button Button_Prog_Compensation_MTP;
        internal Label Label30;
        internal TextBox TextBox_MTP_TMID;
        internal Label Label28;
        internal Label Label_CompCoefficientsProgrammed;
        internal Label Label29;
        internal TextBox TextBox_MTP_B2;
        internal Label Label27;
        internal TextBox TextBox_MTP_B1;
        internal Label Label26;
        internal TextBox TextBox_MTP_B0;
        internal Label Label15;
        internal TextBox TextBox_MTP_SF2;
        internal Label Label33;
        internal TextBox TextBox_MTP_SF1;
        internal TextBox TextBox_MTP_SF0;
        internal GroupBox GroupBox_MTP2;
        internal Panel Panel_MTP_Slots_SINA;
        internal Button Button_MTPSLOTNB_SINA;
        internal Label Label_SlotsStatusA_SINA;
        internal Label Label_SlotsStatusB_SINA;
        internal Panel Panel_MTP_Slots_SARA;
        internal Button Button_MTPSLOTNB;
        internal Label Label_SlotsStatusA;
        internal Label Label_SlotsStatusB;
        internal GroupBox GroupBox_MTP1;
        internal Panel Panel_MTP_Misc_SINA;
        internal Button Button_DECHEX_MTP_SINA;
        internal Button Button_CoeffTab2_SINA;
        internal Label Label_TransferTab2to3_SINA;
        internal Panel Panel_MTP_Misc_SARA;
        internal Button Button_DECHEX_MTP;
        internal Button Button_CoeffTab2;
        internal Label Label_TransferTab2to3;
        internal Chart chart_Startuptime;
        internal GroupBox gb_OthersStartupTime;
        internal Button btn_StartupTime;
        internal Label lbl_Startuptime;
        internal GroupBox GroupBox_Support;
        internal LinkLabel llb_OthersSupport;
        internal LinkLabel LinkLabelMail;
        internal Label Label1;
        internal TextBox tb_OthersSupport;
        internal Button Button_CheckTest;
        internal GroupBox GroupBox_ST;
        internal Button Button_ST_Check;
        internal Label Label21;
        internal PictureBox PictureBox_ST_Logic;
        internal PictureBox PictureBox_ST_Analog;
        internal Label Label20;
        internal GroupBox gb_LiveOutput;
        internal Chart chart_LiveRate;
        internal GroupBox gb_LiveObject;
        internal PictureBox PictureBox_FI_Horizon_Level;
        internal Label lbl_ReadingGyproBusy;
        internal GroupBox gb_LiveLabels;
        internal Label lbl_LiveInt;
        internal Label lbl_LiveOutput;
        internal GroupBox groupBox_Drive;
        internal GroupBox GroupBox_AllSR;
        internal TextBox TextBox_All_SR;
        internal Button Button_SR_ReadAll;
        internal GroupBox GroupBox_Memory;
        internal Button Button_MemoryWrite;
        internal Button Button_MemoryRead;
        internal TextBox TextBox_MemoryData;
        internal Label Label24;
        internal TextBox TextBox_MemoryAddress;
        internal RadioButton RadioButton_OTP;
        internal RadioButton RadioButton_SR;
        internal GroupBox GroupBox_Trimming;
        internal TextBox TextBox_Write;
        internal Button Button_WriteDirectory;
        internal Button Button_Write;
        internal GroupBox GroupBox_Demodphase;
        internal Button Button_PhaseWrite;
        internal TextBox TextBox_Demodphase;
        internal Button Button_PhaseRead;
        private FormSkin formSkin1;
        private FlatMini flatMini1;
        private FlatClose flatClose1;
        private FlatProgressBar pgr_ReadingOutput;
        private FlatComboBox fcb_SerialPort;
        private FlatNumeric nud_Baudrate;
        private FlatNumeric nud_ReadingAcqTime;
        private iTalk_ProgressBar pgb_OthersSupport;
        private FlatAlertBox flatAlertBox_Main;
        private PictureBox pb_LantelixWebsite;
        private FlatTrackBar flatTrackBar1;
        private FlatTrackBar flatTrackBar2;
        internal Label label_MSB;
        internal Label label_LSB;
        private Panel panel_main_1_reading;
        private Panel panel_main_3_MTP;
        private Panel panel_main_2_SR;
        private Panel panel_main_4_others;
        private Panel panel_main_5_compass_plane;
        private Panel panel_main_6_developper;
        private Button main_button6;
        private Button main_button5;
        private Button main_button4;
        private Button main_button3;
        private Button main_button2;
        private Button main_button1;
        private Button main_button8;
        private Button main_button7;
        private Panel panel_main_7_settings;
        private GroupBox groupBox_chartsen;
        private GroupBox gb_Power;
        private PictureBox pictureBox2;
        private FlatTrackBar ftb_ChartEnable;
        private Label label81;
        private Label label80;
        private Label label79;
        private Label label78;
        private Label label23;
        private System.Windows.Forms.Timer timer_flatalert;
        private GroupBox groupBox_SPIRegister;
        private Label label75;
        private Label label74;
        private Label label73;
        private Label label72;
        private Label label38;
        private Label label37;
        internal Button button_SPIRegister_Read;
        private Label label_b07;
        private Label label_b06;
        private Label label_b05;
        private Label label_b04;
        private Label label_b03;
        private Label label_b02;
        private Label label_b01;
        private Label label_b00;
        private Label label_b17;
        private Label label_b16;
        private Label label_b15;
        private Label label_b14;
        private Label label_b13;
        private Label label_b12;
        private Label label_b11;
        private Label label_b10;
        private Label label_b27;
        private Label label_b26;
        private Label label_b25;
        private Label label_b24;
        private Label label_b23;
        private Label label_b22;
        private Label label_b21;
        private Label label_b20;
        private Label label_b37;
        private Label label_b36;
        private Label label_b35;
        private Label label_b34;
        private Label label_b33;
        private Label label_b32;
        private Label label_b31;
        private Label label_b30;
        private Label label_b47;
        private Label label_b46;
        private Label label_b45;
        private Label label_b44;
        private Label label_b43;
        private Label label_b42;
        private Label label_b41;
        private Label label_b40;
        private Label label_b57;
        private Label label_b56;
        private Label label_b55;
        private Label label_b54;
        private Label label_b53;
        private Label label_b52;
        private Label label_b51;
        private Label label_b50;
        private Label label_b67;
        private Label label_b66;
        private Label label_b65;
        private Label label_b64;
        private Label label_b63;
        private Label label_b62;
        private Label label_b61;
        private Label label_b60;
        private Label label_b77;
        private Label label_b76;
        private Label label_b75;
        private Label label_b74;
        private Label label_b73;
        private Label label_b72;
        private Label label_b71;
        private Label label_b70;
        private Label label77;
        private Label label76;
        private Label label146;
        private Label label147;
        private Label label148;
        private Label label149;
        private Label label150;
        private Label label151;
        private Label label152;
        private Label label153;
        internal Chart chart_ReadingTemp;
        internal PictureBox pictureBox_FI_Horizon_Backgroung;
        internal PictureBox pictureBox_Horizon_Ball;
        private PictureBox pictureBox_FI_Background;
        internal PictureBox PictureBox_FI_Horizon_Mecha;
        internal GroupBox groupBox_Sense;
        private Label label_SenseADCGain;
        private Label label_SenseADCOffset;
        private Label label_SenseC2VGain;
        internal Button button_ReadSense;
        private Label label_DriveADCGain;
        private Label label_DriveADCOffset;
        private Label label_DriveC2VGain;
        internal Button button_ReadDrive;
        private GroupBox groupBox_AutoCalib;
        private Label label70;
        private Label label71;
        private Label label82;
        private Label label83;
        private FlatTrackBar ftb_Autocalibration;
        internal GroupBox gb_LiveTemp;
        internal Chart chart_LiveTemp;
        private CheckBox cb_EnableSerial;
        private CheckBox cb_ReadingAverage;
        private CheckBox cb_ReadingRecord;
        internal PictureBox pictureBox1;
        #endregion CONTROLS

        private bool DecHex_Comp_MTP_SARA;
        private bool DecHex_Cal_MTP_SINA;
        private bool DecHex_Comp_MTP_SINA;
        StreamWriter sw;
        private bool DecHex_Cal_SARA;
        private bool DecHex_Comp_SARA;
        private bool DecHex_Comp_SINA;
        private bool DecHex_Cal_SINA;        
        #region VARIABLE
        #region BOOL
        /// <summary>
        /// Mode flags for acquisition. Init_FreeCompass sets IsFreeAcq to true and clears IsSupTime
        /// and IsDebug before the live charts are set up.
        /// </summary>
        private bool Power;
        private bool AskPoweroff;
        private bool ArduinoDisconnected;
        private bool IsFreeAcq;
        private bool IsDebug;
        private bool IsSupTime;
        #endregion BOOL

        #region INT
        private int Baudrate;
        /// <summary>
        /// Init_FreeCompass sets this to 3600000 when free acquisition starts.
        /// </summary>
        private int AcqTime;
        #endregion INT

        #region OBJECT
        /// <summary>
        /// Read through Sensor.ASIC.isNewGen to choose the register layout for the demod phase
        /// read. If it is null there, the resulting exception is caught and shown in the phase
        /// handler's message box.
        /// </summary>
        Device RunningDevice;
        #endregion OBJECT

        #region FILTER
        /// <summary>
        /// Slot in x_buffer written by the latest DatasFiltering call, always i % N_FIR, so it
        /// cycles through 0..24.
        /// </summary>
        int newest; // points to the newest element
        /// <summary>
        /// Walks backwards from newest during each convolution and wraps from -1 to N_FIR - 1. It
        /// is reset at the start of every call, so its value between calls carries no meaning.
        /// </summary>
        int x_index;  // holds the index of x buffer for the newest data
        /// <summary>
        /// Both the coefficient array passed to DatasFiltering and x_buffer must hold at least this
        /// many entries, or the loop indexes past their end.
        /// </summary>
        const int N_FIR = 25; // # of FIR taps
        #endregion FILTER
        #endregion VARIABLE

        #region FREE COMPASS
        /// <summary>
        /// Puts the form in free-acquisition mode. It sets the flags and acquisition time before
        /// calling InitLiveCharts, so chart setup sees the new mode.
        /// </summary>
        public void Init_FreeCompass()
        {
            IsFreeAcq = true;
            // The autocalibration track bar acts as an on/off switch. Only the value 1 enables it,
            // and any other position counts as off.
            AutoCalibration = ftb_Autocalibration.Value == 1;
            IsSupTime = IsDebug = false;
            AcqTime = 3600000;
            // Hides the busy indicator, since free acquisition does not show it.
            lbl_ReadingGyproBusy.Visible = false;
            InitLiveCharts();
        }

        #region GYPRO DISPLAY
        /// <summary>
        /// Draws the horizon gauge directly onto the level picture box. The background image is
        /// rotated by AngleDegre about its centre, and the mechanical overlay is drawn unrotated on
        /// top. Both images are drawn as squares whose side is the level image's width. Both images
        /// must be non-null or the method throws.
        /// </summary>
        public void RotationGypro(float AngleDegre)
        {
            Graphics gr = null;
            int Width = PictureBox_FI_Horizon_Level.Image.Width;
            // Typed as dynamic, so the DrawImage overloads below are picked at run time from the
            // actual image objects.
            dynamic picHorizon_Back = PictureBox_FI_Horizon_Level.Image;
            dynamic picHorizon_Mecha = PictureBox_FI_Horizon_Mecha.Image;
            gr = PictureBox_FI_Horizon_Level.CreateGraphics();

            // Degrees to radians. For example, 90 becomes about 1.5708 when MATH_PI is π.
            double angle = AngleDegre / 180f * Constants.MATH_PI;
            // 0.7853981633975 equals π/4 to the digits shown. With MATH_ROOT2 as √2, this
            // simplifies to W/2·(sin a + cos a − 1), and posY below simplifies to W/2·(cos a − sin
            // a − 1). That is the draw position, in the rotated frame, that keeps the image centre
            // at (W/2, W/2) even though GDI+ rotates about the top-left corner. For example, W =
            // 200 and 90° give (0, −200), which maps back onto the box's 0..200 square. At 0° both
            // are 0.
            float posX = Convert.ToSingle(Constants.MATH_ROOT2 * Width * Math.Sin(angle / 2.0) * Math.Cos(0.7853981633975 + angle / 2.0));
            float posY = Convert.ToSingle(-Constants.MATH_ROOT2 * Width * Math.Sin(angle / 2.0) * Math.Cos(0.7853981633975 - angle / 2.0));

            // The rotation must be applied before DrawImage so the background is drawn in the
            // rotated frame that posX and posY were computed for.
            gr.RotateTransform(AngleDegre);
            gr.DrawImage(picHorizon_Back, posX, posY, Width, Width);

            // Undoes the rotation so the overlay is drawn upright at the origin, covering the
            // rotated background.
            gr.RotateTransform(-AngleDegre);
            gr.DrawImage(picHorizon_Mecha, 0, 0, Width, Width);

            gr.Flush();
            // The Graphics object comes from CreateGraphics, so it is disposed here after each
            // draw rather than held between calls.
            gr.Dispose();
        }

        private void PictureBox_Compass_Click(object sender, EventArgs e)
        {
            // Flips the rotation direction flag on each click. Two clicks restore the original
            // direction.
            RotationSense = !RotationSense;
        }
        #endregion GYPRO DISPLAY

        #region SIN FILTER
        /// <summary>
        /// FIR filter over a circular buffer. The sample index i is the caller's running count; it
        /// is passed by ref but not changed here. The newest sample lands at i % 25. The result is
        /// the sum of FirArray[k] times the sample k steps older, so FirArray[0] weights the newest
        /// sample. The sum is not normalised, so the DC gain equals the sum of the coefficients. A
        /// negative i gives a negative slot and throws. For the first 24 calls, the older slots
        /// still hold whatever x_buffer held before.
        /// </summary>
        private double DatasFiltering(double[] FirArray, SensorData Data, ref int i)
        {
            double y=0;
            newest = i % N_FIR;
            // Overwrites the oldest sample, because slot i % 25 was last written 25 calls earlier.
            x_buffer[newest] = Data.Output;
            x_index = newest;
            for (int k = 0; k < N_FIR; k++)
            {
                y += FirArray[k] * x_buffer[x_index];
                x_index--;
                // Wraps the backward walk. For example, with i = 27 the walk visits slots 2, 1, 0,
                // then 24 down to 3.
                if (x_index == -1)
                {
                    x_index = N_FIR - 1;
                }
            }
            return y;
        }
        #endregion SIN FILTER

        #endregion FREE COMPASS

        #region TRIMMING FUNCTION

        // DEMODPHASE
        #region DEMOD PHASE 
        private void Button_PhaseRead_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the serial exchange and the sleeps, all of which run on the
            // UI thread and block the window until they finish.
            Cursor = Cursors.WaitCursor;
            try
            {
                UInt64 Demodphase = 0;
                // The two ASIC generations keep the phase in different registers and at different
                // bit positions, so the register number and the mask are chosen here.
                if (RunningDevice.Sensor.ASIC.isNewGen)
                {
                    // Sends the read command first, then the register number as text. The sleeps
                    // give the link time to pass each line before the next write or the read.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("32");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // Convert.ToUInt64 accepts surrounding whitespace such as a trailing carriage
                    // return, but throws on non-numeric text. Mask 0xFC00000 keeps bits 22 to 27.
                    Demodphase = Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0xFC00000;//--->Demodphase
                    // Shifting by 22 leaves a 6-bit value from 0 to 63. For example, a reply of
                    // 4194304 (0x400000) gives 1.
                    Demodphase = Demodphase >> 22;
                }
                else
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("25");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // On the older generation the same 6-bit field sits in bits 26 to 31 of
                    // register 25. For example, a reply of 67108864 (0x4000000) gives 1.
                    Demodphase = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0xFC000000) >> 26;//--->Demodphase
                }
                // The phase is shown in decimal, whichever generation supplied it.
                TextBox_Demodphase.Text = Convert.ToString(Demodphase);
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                // Any failure, such as a read timeout, an unparsable reply or a null device, is
                // reported here. The text box then keeps its previous value.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }           
            // Sits after the try/catch so the default cursor comes back whether the read succeeded
            // or failed.
            Cursor = Cursors.Default;
        }
        #endregion DEMOD PHASE 
        #endregion TRIMMING FUNCTION
    }
}
