using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using FlatUI;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            FolderBrowserDialog_Write = new System.Windows.Forms.FolderBrowserDialog();
            OpenFileDialog_Write = new System.Windows.Forms.OpenFileDialog();
            Timer4 = new System.Windows.Forms.Timer(components);
            BackgroundWorker_GyproAcquisition = new BackgroundWorker();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            pb_LantelixWebsite = new System.Windows.Forms.PictureBox();
            pb_Power = new System.Windows.Forms.PictureBox();
            Button_Power = new System.Windows.Forms.Button();
            Button_DECHEX_TempComp_SINA = new System.Windows.Forms.Button();
            Button_RAWCOMP_TempOut_SINA = new System.Windows.Forms.Button();
            Button_ReadTempComp_SINA = new System.Windows.Forms.Button();
            Button_WriteTempComp_SINA = new System.Windows.Forms.Button();
            Button_DECHEX_TempComp = new System.Windows.Forms.Button();
            Button_RAWCOMP_TempOut = new System.Windows.Forms.Button();
            Button_ReadTempComp = new System.Windows.Forms.Button();
            Button_WriteTempComp = new System.Windows.Forms.Button();
            Button_DECHEX_TempCal_SINA = new System.Windows.Forms.Button();
            Button_RAWCAL_TempOut_SINA = new System.Windows.Forms.Button();
            Button_ReadTempCal_SINA = new System.Windows.Forms.Button();
            Button_WriteTempCal_SINA = new System.Windows.Forms.Button();
            Button_DECHEX_TempCal = new System.Windows.Forms.Button();
            Button_RAWCAL_TempOut = new System.Windows.Forms.Button();
            Button_ReadTempCal = new System.Windows.Forms.Button();
            Button_WriteTempCal = new System.Windows.Forms.Button();
            label_b07 = new System.Windows.Forms.Label();
            label_b06 = new System.Windows.Forms.Label();
            label_b05 = new System.Windows.Forms.Label();
            label_b04 = new System.Windows.Forms.Label();
            label_b03 = new System.Windows.Forms.Label();
            label_b02 = new System.Windows.Forms.Label();
            label_b01 = new System.Windows.Forms.Label();
            label_b00 = new System.Windows.Forms.Label();
            label_b17 = new System.Windows.Forms.Label();
            label_b16 = new System.Windows.Forms.Label();
            label_b15 = new System.Windows.Forms.Label();
            label_b14 = new System.Windows.Forms.Label();
            label_b13 = new System.Windows.Forms.Label();
            label_b12 = new System.Windows.Forms.Label();
            label_b11 = new System.Windows.Forms.Label();
            label_b10 = new System.Windows.Forms.Label();
            label_b27 = new System.Windows.Forms.Label();
            label_b26 = new System.Windows.Forms.Label();
            label_b25 = new System.Windows.Forms.Label();
            label_b24 = new System.Windows.Forms.Label();
            label_b23 = new System.Windows.Forms.Label();
            label_b22 = new System.Windows.Forms.Label();
            label_b21 = new System.Windows.Forms.Label();
            label_b20 = new System.Windows.Forms.Label();
            label_b37 = new System.Windows.Forms.Label();
            label_b36 = new System.Windows.Forms.Label();
            label_b35 = new System.Windows.Forms.Label();
            label_b34 = new System.Windows.Forms.Label();
            label_b33 = new System.Windows.Forms.Label();
            label_b32 = new System.Windows.Forms.Label();
            label_b31 = new System.Windows.Forms.Label();
            label_b30 = new System.Windows.Forms.Label();
            label_b47 = new System.Windows.Forms.Label();
            label_b46 = new System.Windows.Forms.Label();
            label_b45 = new System.Windows.Forms.Label();
            label_b44 = new System.Windows.Forms.Label();
            label_b43 = new System.Windows.Forms.Label();
            label_b42 = new System.Windows.Forms.Label();
            label_b41 = new System.Windows.Forms.Label();
            label_b40 = new System.Windows.Forms.Label();
            label_b57 = new System.Windows.Forms.Label();
            label_b56 = new System.Windows.Forms.Label();
            label_b55 = new System.Windows.Forms.Label();
            label_b54 = new System.Windows.Forms.Label();
            label_b53 = new System.Windows.Forms.Label();
            label_b52 = new System.Windows.Forms.Label();
            label_b51 = new System.Windows.Forms.Label();
            label_b50 = new System.Windows.Forms.Label();
            label_b67 = new System.Windows.Forms.Label();
            label_b66 = new System.Windows.Forms.Label();
            label_b65 = new System.Windows.Forms.Label();
            label_b64 = new System.Windows.Forms.Label();
            label_b63 = new System.Windows.Forms.Label();
            label_b62 = new System.Windows.Forms.Label();
            label_b61 = new System.Windows.Forms.Label();
            label_b60 = new System.Windows.Forms.Label();
            label_b77 = new System.Windows.Forms.Label();
            label_b76 = new System.Windows.Forms.Label();
            label_b75 = new System.Windows.Forms.Label();
            label_b74 = new System.Windows.Forms.Label();
            label_b73 = new System.Windows.Forms.Label();
            label_b72 = new System.Windows.Forms.Label();
            label_b71 = new System.Windows.Forms.Label();
            label_b70 = new System.Windows.Forms.Label();
            PictureBox_FI_Horizon_Mecha = new System.Windows.Forms.PictureBox();
            PictureBox_FI_Horizon_Level = new System.Windows.Forms.PictureBox();
            pictureBox_Horizon_Ball = new System.Windows.Forms.PictureBox();
            pictureBox_FI_Horizon_Backgroung = new System.Windows.Forms.PictureBox();
            pb_ReadingSt = new System.Windows.Forms.PictureBox();
            btn_ReadingOutput = new System.Windows.Forms.Button();
            btn_ReadingDirectory = new System.Windows.Forms.Button();
            tb_ReadingDirectory = new System.Windows.Forms.TextBox();
            tb_ReadingFileName = new System.Windows.Forms.TextBox();
            Button_ST_Check = new System.Windows.Forms.Button();
            Label21 = new System.Windows.Forms.Label();
            Label20 = new System.Windows.Forms.Label();
            Button_CheckTest = new System.Windows.Forms.Button();
            Button_Prog_Calibration_MTP = new System.Windows.Forms.Button();
            Button_Prog_Calibration_MTP_SINA = new System.Windows.Forms.Button();
            Button_DECHEX_MTP = new System.Windows.Forms.Button();
            Button_CoeffTab2 = new System.Windows.Forms.Button();
            Button_DECHEX_MTP_SINA = new System.Windows.Forms.Button();
            Button_CoeffTab2_SINA = new System.Windows.Forms.Button();
            Button_Prog_Compensation_MTP = new System.Windows.Forms.Button();
            Button_Prog_Compensation_MTP_SINA = new System.Windows.Forms.Button();
            Button_MTPSLOTNB_SINA = new System.Windows.Forms.Button();
            Button_MTPSLOTNB = new System.Windows.Forms.Button();
            Timer1 = new System.Windows.Forms.Timer(components);
            FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            SerialPort_Arduino = new SerialPort(components);
            timer_flatalert = new System.Windows.Forms.Timer(components);
            formSkin1 = new FlatUI.FormSkin();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            flatAlertBox_Main = new FlatUI.FlatAlertBox();
            main_button7 = new System.Windows.Forms.Button();
            main_button6 = new System.Windows.Forms.Button();
            main_button8 = new System.Windows.Forms.Button();
            main_button5 = new System.Windows.Forms.Button();
            main_button4 = new System.Windows.Forms.Button();
            main_button3 = new System.Windows.Forms.Button();
            main_button2 = new System.Windows.Forms.Button();
            main_button1 = new System.Windows.Forms.Button();
            flatMini1 = new FlatUI.FlatMini();
            flatClose1 = new FlatUI.FlatClose();
            gb_Power = new System.Windows.Forms.GroupBox();
            lbl_Power = new System.Windows.Forms.Label();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            panel_main_2_SR = new System.Windows.Forms.Panel();
            GroupBox_SR1 = new System.Windows.Forms.GroupBox();
            Panel_SR1_SINA = new System.Windows.Forms.Panel();
            Label51 = new System.Windows.Forms.Label();
            TextBox_V0 = new System.Windows.Forms.TextBox();
            Label52 = new System.Windows.Forms.Label();
            TextBox_BNULL = new System.Windows.Forms.TextBox();
            TextBox_DSCALE = new System.Windows.Forms.TextBox();
            TextBox_BSCALE = new System.Windows.Forms.TextBox();
            TextBox_DNULL = new System.Windows.Forms.TextBox();
            TextBox_ASCALE = new System.Windows.Forms.TextBox();
            Label49 = new System.Windows.Forms.Label();
            TextBox_S0 = new System.Windows.Forms.TextBox();
            Label50 = new System.Windows.Forms.Label();
            TextBox_ANULL = new System.Windows.Forms.TextBox();
            TextBox_CSCALE = new System.Windows.Forms.TextBox();
            TextBox_VTEMP0 = new System.Windows.Forms.TextBox();
            TextBox_CNULL = new System.Windows.Forms.TextBox();
            Label45 = new System.Windows.Forms.Label();
            Label44 = new System.Windows.Forms.Label();
            GroupBox24 = new System.Windows.Forms.GroupBox();
            Label_RAWCOMP_TempOut_SINA = new System.Windows.Forms.Label();
            Label43 = new System.Windows.Forms.Label();
            Label42 = new System.Windows.Forms.Label();
            Label41 = new System.Windows.Forms.Label();
            Label39 = new System.Windows.Forms.Label();
            Label40 = new System.Windows.Forms.Label();
            Panel_SR1_SARA = new System.Windows.Forms.Panel();
            GroupBox_Comp = new System.Windows.Forms.GroupBox();
            Label_RAWCOMP_TempOut = new System.Windows.Forms.Label();
            Label14 = new System.Windows.Forms.Label();
            Label13 = new System.Windows.Forms.Label();
            Label12 = new System.Windows.Forms.Label();
            Label11 = new System.Windows.Forms.Label();
            Label10 = new System.Windows.Forms.Label();
            Label9 = new System.Windows.Forms.Label();
            Label8 = new System.Windows.Forms.Label();
            TextBox_TMID = new System.Windows.Forms.TextBox();
            TextBox_SF0 = new System.Windows.Forms.TextBox();
            TextBox_SF1 = new System.Windows.Forms.TextBox();
            TextBox_B0 = new System.Windows.Forms.TextBox();
            TextBox_B1 = new System.Windows.Forms.TextBox();
            TextBox_B2 = new System.Windows.Forms.TextBox();
            TextBox_SF2 = new System.Windows.Forms.TextBox();
            GroupBox_SR2 = new System.Windows.Forms.GroupBox();
            Panel_SR2_SINA = new System.Windows.Forms.Panel();
            GroupBox26 = new System.Windows.Forms.GroupBox();
            Label_RAWCAL_TempOut_SINA = new System.Windows.Forms.Label();
            Label47 = new System.Windows.Forms.Label();
            Label48 = new System.Windows.Forms.Label();
            TextBox_Gain_SINA = new System.Windows.Forms.TextBox();
            TextBox_Offset_SINA = new System.Windows.Forms.TextBox();
            Panel_SR2_SARA = new System.Windows.Forms.Panel();
            GroupBox3 = new System.Windows.Forms.GroupBox();
            Label_RAWCAL_TempOut = new System.Windows.Forms.Label();
            Label6 = new System.Windows.Forms.Label();
            Label4 = new System.Windows.Forms.Label();
            TextBox_Gain = new System.Windows.Forms.TextBox();
            TextBox_Offset = new System.Windows.Forms.TextBox();
            panel_main_6_developper = new System.Windows.Forms.Panel();
            groupBox_Sense = new System.Windows.Forms.GroupBox();
            label_SenseADCGain = new System.Windows.Forms.Label();
            label_SenseADCOffset = new System.Windows.Forms.Label();
            label_SenseC2VGain = new System.Windows.Forms.Label();
            button_ReadSense = new System.Windows.Forms.Button();
            groupBox_SPIRegister = new System.Windows.Forms.GroupBox();
            label146 = new System.Windows.Forms.Label();
            label147 = new System.Windows.Forms.Label();
            label148 = new System.Windows.Forms.Label();
            label149 = new System.Windows.Forms.Label();
            label150 = new System.Windows.Forms.Label();
            label151 = new System.Windows.Forms.Label();
            label152 = new System.Windows.Forms.Label();
            label153 = new System.Windows.Forms.Label();
            label77 = new System.Windows.Forms.Label();
            label76 = new System.Windows.Forms.Label();
            label75 = new System.Windows.Forms.Label();
            label74 = new System.Windows.Forms.Label();
            label73 = new System.Windows.Forms.Label();
            label72 = new System.Windows.Forms.Label();
            label38 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            button_SPIRegister_Read = new System.Windows.Forms.Button();
            GroupBox_Trimming = new System.Windows.Forms.GroupBox();
            TextBox_Write = new System.Windows.Forms.TextBox();
            Button_WriteDirectory = new System.Windows.Forms.Button();
            Button_Write = new System.Windows.Forms.Button();
            GroupBox_Demodphase = new System.Windows.Forms.GroupBox();
            Button_PhaseWrite = new System.Windows.Forms.Button();
            TextBox_Demodphase = new System.Windows.Forms.TextBox();
            Button_PhaseRead = new System.Windows.Forms.Button();
            groupBox_Drive = new System.Windows.Forms.GroupBox();
            label_DriveADCGain = new System.Windows.Forms.Label();
            label_DriveADCOffset = new System.Windows.Forms.Label();
            label_DriveC2VGain = new System.Windows.Forms.Label();
            button_ReadDrive = new System.Windows.Forms.Button();
            GroupBox_AllSR = new System.Windows.Forms.GroupBox();
            TextBox_All_SR = new System.Windows.Forms.TextBox();
            Button_SR_ReadAll = new System.Windows.Forms.Button();
            GroupBox_Memory = new System.Windows.Forms.GroupBox();
            flatTrackBar2 = new FlatUI.FlatTrackBar();
            flatTrackBar1 = new FlatUI.FlatTrackBar();
            label_MSB = new System.Windows.Forms.Label();
            label_LSB = new System.Windows.Forms.Label();
            Button_MemoryWrite = new System.Windows.Forms.Button();
            Button_MemoryRead = new System.Windows.Forms.Button();
            TextBox_MemoryData = new System.Windows.Forms.TextBox();
            Label24 = new System.Windows.Forms.Label();
            TextBox_MemoryAddress = new System.Windows.Forms.TextBox();
            RadioButton_OTP = new System.Windows.Forms.RadioButton();
            RadioButton_SR = new System.Windows.Forms.RadioButton();
            panel_main_5_compass_plane = new System.Windows.Forms.Panel();
            gb_LiveTemp = new System.Windows.Forms.GroupBox();
            chart_LiveTemp = new System.Windows.Forms.DataVisualization.Charting.Chart();
            gb_LiveOutput = new System.Windows.Forms.GroupBox();
            chart_LiveRate = new System.Windows.Forms.DataVisualization.Charting.Chart();
            gb_LiveObject = new System.Windows.Forms.GroupBox();
            pictureBox_FI_Background = new System.Windows.Forms.PictureBox();
            gb_LiveLabels = new System.Windows.Forms.GroupBox();
            lbl_LiveInt = new System.Windows.Forms.Label();
            lbl_LiveOutput = new System.Windows.Forms.Label();
            lbl_ReadingGyproBusy = new System.Windows.Forms.Label();
            panel_main_1_reading = new System.Windows.Forms.Panel();
            chart_ReadingTemp = new System.Windows.Forms.DataVisualization.Charting.Chart();
            gb_Reading3 = new System.Windows.Forms.GroupBox();
            lbl_ReadingSt = new System.Windows.Forms.Label();
            gb_Reading1 = new System.Windows.Forms.GroupBox();
            pgr_ReadingOutput = new FlatUI.FlatProgressBar();
            nud_ReadingAcqTime = new FlatUI.FlatNumeric();
            lbl_ProgressReading = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            gb_Reading2 = new System.Windows.Forms.GroupBox();
            cb_ReadingAverage = new System.Windows.Forms.CheckBox();
            cb_ReadingRecord = new System.Windows.Forms.CheckBox();
            Label19 = new System.Windows.Forms.Label();
            Label18 = new System.Windows.Forms.Label();
            lbl_ReadingOutput = new System.Windows.Forms.Label();
            chart_ReadingOutput = new System.Windows.Forms.DataVisualization.Charting.Chart();
            lbl_ReadingTemp = new System.Windows.Forms.Label();
            panel_main_4_others = new System.Windows.Forms.Panel();
            chart_Startuptime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            gb_OthersStartupTime = new System.Windows.Forms.GroupBox();
            btn_StartupTime = new System.Windows.Forms.Button();
            lbl_Startuptime = new System.Windows.Forms.Label();
            GroupBox_ST = new System.Windows.Forms.GroupBox();
            PictureBox_ST_Logic = new System.Windows.Forms.PictureBox();
            PictureBox_ST_Analog = new System.Windows.Forms.PictureBox();
            GroupBox_Support = new System.Windows.Forms.GroupBox();
            pgb_OthersSupport = new iTalk_ProgressBar();
            llb_OthersSupport = new System.Windows.Forms.LinkLabel();
            LinkLabelMail = new System.Windows.Forms.LinkLabel();
            Label1 = new System.Windows.Forms.Label();
            tb_OthersSupport = new System.Windows.Forms.TextBox();
            panel_main_7_settings = new System.Windows.Forms.Panel();
            groupBox_AutoCalib = new System.Windows.Forms.GroupBox();
            label70 = new System.Windows.Forms.Label();
            label71 = new System.Windows.Forms.Label();
            label82 = new System.Windows.Forms.Label();
            label83 = new System.Windows.Forms.Label();
            ftb_Autocalibration = new FlatUI.FlatTrackBar();
            groupBox_chartsen = new System.Windows.Forms.GroupBox();
            label81 = new System.Windows.Forms.Label();
            label80 = new System.Windows.Forms.Label();
            label79 = new System.Windows.Forms.Label();
            label78 = new System.Windows.Forms.Label();
            ftb_ChartEnable = new FlatUI.FlatTrackBar();
            gb_RS422 = new System.Windows.Forms.GroupBox();
            cb_EnableSerial = new System.Windows.Forms.CheckBox();
            label23 = new System.Windows.Forms.Label();
            nud_Baudrate = new FlatUI.FlatNumeric();
            fcb_SerialPort = new FlatUI.FlatComboBox();
            Label46 = new System.Windows.Forms.Label();
            Label53 = new System.Windows.Forms.Label();
            panel_main_3_MTP = new System.Windows.Forms.Panel();
            GroupBox_MTP4 = new System.Windows.Forms.GroupBox();
            Panel_MTP_Cal_SARA = new System.Windows.Forms.Panel();
            Label_CalibCoefficientsProgrammed = new System.Windows.Forms.Label();
            TextBox_MTP_Offset = new System.Windows.Forms.TextBox();
            TextBox_MTP_Gain = new System.Windows.Forms.TextBox();
            Label32 = new System.Windows.Forms.Label();
            Label31 = new System.Windows.Forms.Label();
            Panel_MTP_Cal_SINA = new System.Windows.Forms.Panel();
            Label_CalibCoefficientsProgrammed_SINA = new System.Windows.Forms.Label();
            TextBox_MTP_Gain_SINA = new System.Windows.Forms.TextBox();
            Label64 = new System.Windows.Forms.Label();
            Label63 = new System.Windows.Forms.Label();
            TextBox_MTP_Offset_SINA = new System.Windows.Forms.TextBox();
            GroupBox_MTP1 = new System.Windows.Forms.GroupBox();
            Panel_MTP_Misc_SARA = new System.Windows.Forms.Panel();
            Label_TransferTab2to3 = new System.Windows.Forms.Label();
            Panel_MTP_Misc_SINA = new System.Windows.Forms.Panel();
            Label_TransferTab2to3_SINA = new System.Windows.Forms.Label();
            GroupBox_MTP3 = new System.Windows.Forms.GroupBox();
            Panel_MTP_Comp_SARA = new System.Windows.Forms.Panel();
            Label30 = new System.Windows.Forms.Label();
            TextBox_MTP_TMID = new System.Windows.Forms.TextBox();
            Label28 = new System.Windows.Forms.Label();
            Label_CompCoefficientsProgrammed = new System.Windows.Forms.Label();
            Label29 = new System.Windows.Forms.Label();
            TextBox_MTP_B2 = new System.Windows.Forms.TextBox();
            Label27 = new System.Windows.Forms.Label();
            TextBox_MTP_B1 = new System.Windows.Forms.TextBox();
            Label26 = new System.Windows.Forms.Label();
            TextBox_MTP_B0 = new System.Windows.Forms.TextBox();
            Label15 = new System.Windows.Forms.Label();
            TextBox_MTP_SF2 = new System.Windows.Forms.TextBox();
            Label33 = new System.Windows.Forms.Label();
            TextBox_MTP_SF1 = new System.Windows.Forms.TextBox();
            TextBox_MTP_SF0 = new System.Windows.Forms.TextBox();
            Panel_MTP_Comp_SINA = new System.Windows.Forms.Panel();
            Label55 = new System.Windows.Forms.Label();
            TextBox_MTP_CNULL = new System.Windows.Forms.TextBox();
            Label56 = new System.Windows.Forms.Label();
            Label_CompCoefficientsProgrammed_SINA = new System.Windows.Forms.Label();
            TextBox_MTP_DSCALE = new System.Windows.Forms.TextBox();
            TextBox_MTP_DNULL = new System.Windows.Forms.TextBox();
            TextBox_MTP_BNULL = new System.Windows.Forms.TextBox();
            Label57 = new System.Windows.Forms.Label();
            TextBox_MTP_BSCALE = new System.Windows.Forms.TextBox();
            Label58 = new System.Windows.Forms.Label();
            TextBox_MTP_ASCALE = new System.Windows.Forms.TextBox();
            TextBox_MTP_CSCALE = new System.Windows.Forms.TextBox();
            TextBox_MTP_S0 = new System.Windows.Forms.TextBox();
            TextBox_MTP_ANULL = new System.Windows.Forms.TextBox();
            Label59 = new System.Windows.Forms.Label();
            TextBox_MTP_V0 = new System.Windows.Forms.TextBox();
            Label60 = new System.Windows.Forms.Label();
            TextBox_MTP_VTEMP0 = new System.Windows.Forms.TextBox();
            Label61 = new System.Windows.Forms.Label();
            Label68 = new System.Windows.Forms.Label();
            Label65 = new System.Windows.Forms.Label();
            Label67 = new System.Windows.Forms.Label();
            Label66 = new System.Windows.Forms.Label();
            GroupBox_MTP2 = new System.Windows.Forms.GroupBox();
            Panel_MTP_Slots_SINA = new System.Windows.Forms.Panel();
            Label_SlotsStatusA_SINA = new System.Windows.Forms.Label();
            Label_SlotsStatusB_SINA = new System.Windows.Forms.Label();
            Panel_MTP_Slots_SARA = new System.Windows.Forms.Panel();
            Label_SlotsStatusA = new System.Windows.Forms.Label();
            Label_SlotsStatusB = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)pb_LantelixWebsite).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_Power).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox_FI_Horizon_Mecha).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox_FI_Horizon_Level).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_Horizon_Ball).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox_FI_Horizon_Backgroung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_ReadingSt).BeginInit();
            formSkin1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            gb_Power.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            panel_main_2_SR.SuspendLayout();
            GroupBox_SR1.SuspendLayout();
            Panel_SR1_SINA.SuspendLayout();
            GroupBox24.SuspendLayout();
            Panel_SR1_SARA.SuspendLayout();
            GroupBox_Comp.SuspendLayout();
            GroupBox_SR2.SuspendLayout();
            Panel_SR2_SINA.SuspendLayout();
            GroupBox26.SuspendLayout();
            Panel_SR2_SARA.SuspendLayout();
            GroupBox3.SuspendLayout();
            panel_main_6_developper.SuspendLayout();
            groupBox_Sense.SuspendLayout();
            groupBox_SPIRegister.SuspendLayout();
            GroupBox_Trimming.SuspendLayout();
            GroupBox_Demodphase.SuspendLayout();
            groupBox_Drive.SuspendLayout();
            GroupBox_AllSR.SuspendLayout();
            GroupBox_Memory.SuspendLayout();
            panel_main_5_compass_plane.SuspendLayout();
            gb_LiveTemp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart_LiveTemp).BeginInit();
            gb_LiveOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart_LiveRate).BeginInit();
            gb_LiveObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox_FI_Background).BeginInit();
            gb_LiveLabels.SuspendLayout();
            panel_main_1_reading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart_ReadingTemp).BeginInit();
            gb_Reading3.SuspendLayout();
            gb_Reading1.SuspendLayout();
            gb_Reading2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart_ReadingOutput).BeginInit();
            panel_main_4_others.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart_Startuptime).BeginInit();
            gb_OthersStartupTime.SuspendLayout();
            GroupBox_ST.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox_ST_Logic).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox_ST_Analog).BeginInit();
            GroupBox_Support.SuspendLayout();
            panel_main_7_settings.SuspendLayout();
            groupBox_AutoCalib.SuspendLayout();
            groupBox_chartsen.SuspendLayout();
            gb_RS422.SuspendLayout();
            panel_main_3_MTP.SuspendLayout();
            GroupBox_MTP4.SuspendLayout();
            Panel_MTP_Cal_SARA.SuspendLayout();
            Panel_MTP_Cal_SINA.SuspendLayout();
            GroupBox_MTP1.SuspendLayout();
            Panel_MTP_Misc_SARA.SuspendLayout();
            Panel_MTP_Misc_SINA.SuspendLayout();
            GroupBox_MTP3.SuspendLayout();
            Panel_MTP_Comp_SARA.SuspendLayout();
            Panel_MTP_Comp_SINA.SuspendLayout();
            GroupBox_MTP2.SuspendLayout();
            Panel_MTP_Slots_SINA.SuspendLayout();
            Panel_MTP_Slots_SARA.SuspendLayout();
            SuspendLayout();
            // 
            // Timer4
            // 
            Timer4.Tick += new System.EventHandler(Timer4_Tick);
            // 
            // BackgroundWorker_GyproAcquisition
            // 
            BackgroundWorker_GyproAcquisition.WorkerReportsProgress = true;
            BackgroundWorker_GyproAcquisition.WorkerSupportsCancellation = true;
            BackgroundWorker_GyproAcquisition.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_GyproAcquisition_DoWork);
            BackgroundWorker_GyproAcquisition.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker_GyproAcquisition_ProgressChanged);
            BackgroundWorker_GyproAcquisition.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_GyproAcquisition_RunWorkerCompleted);
            // 
            // pb_LantelixWebsite
            // 
            pb_LantelixWebsite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pb_LantelixWebsite.Cursor = System.Windows.Forms.Cursors.Hand;
            pb_LantelixWebsite.Image = Properties.Resources.prirovex_original;
            pb_LantelixWebsite.Location = new System.Drawing.Point(1048, 26);
            pb_LantelixWebsite.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            pb_LantelixWebsite.Name = "pb_LantelixWebsite";
            pb_LantelixWebsite.Size = new System.Drawing.Size(232, 67);
            pb_LantelixWebsite.SizeMode = PictureBoxSizeMode.Zoom;
            pb_LantelixWebsite.TabIndex = 16;
            pb_LantelixWebsite.TabStop = false;
            ToolTip1.SetToolTip(pb_LantelixWebsite, "Open Website");
            pb_LantelixWebsite.Click += new System.EventHandler(this.PictureBoxLogoLantelix_Click);
            pb_LantelixWebsite.MouseEnter += new System.EventHandler(this.PictureBoxLogoLantelix_MouseEnter);
            pb_LantelixWebsite.MouseLeave += new System.EventHandler(this.PictureBoxLogoLantelix_MouseLeave);
            // 
            // pb_Power
            // 
            pb_Power.BackColor = System.Drawing.Color.White;
            pb_Power.Cursor = System.Windows.Forms.Cursors.Hand;
            pb_Power.Image = Properties.Resources.toggle_off;
            pb_Power.Location = new System.Drawing.Point(9, 17);
            pb_Power.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            pb_Power.Name = "pb_Power";
            pb_Power.Size = new System.Drawing.Size(123, 68);
            pb_Power.SizeMode = PictureBoxSizeMode.Zoom;
            pb_Power.TabIndex = 8;
            pb_Power.TabStop = false;
            ToolTip1.SetToolTip(pb_Power, "Start the connection with the Arduino board");
            pb_Power.Click += new System.EventHandler(this.PictureBox_Power_Click);
            // 
            // Button_Power
            // 
            Button_Power.BackColor = System.Drawing.Color.Transparent;
            Button_Power.BackgroundImageLayout = ImageLayout.Center;
            var withBlock = Button_Power;
            withBlock.FlatAppearance.BorderColor = System.Drawing.SystemColors.GradientInactiveCaption;
            withBlock.FlatAppearance.BorderSize = 0;
            withBlock.FlatStyle = FlatStyle.Flat;
            Button_Power.Location = new System.Drawing.Point(9, 38);
            Button_Power.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_Power.Name = "Button_Power";
            Button_Power.Size = new System.Drawing.Size(123, 27);
            Button_Power.TabIndex = 1;
            ToolTip1.SetToolTip(Button_Power, "Power ON/OFF the GYPRO");
            Button_Power.UseVisualStyleBackColor = false;
            Button_Power.Click += new System.EventHandler(this.Button_Power_Click);
            // 
            // Button_DECHEX_TempComp_SINA
            // 
            Button_DECHEX_TempComp_SINA.FlatStyle = FlatStyle.Flat;
            Button_DECHEX_TempComp_SINA.Location = new System.Drawing.Point(481, 6);
            Button_DECHEX_TempComp_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_DECHEX_TempComp_SINA.Name = "Button_DECHEX_TempComp_SINA";
            Button_DECHEX_TempComp_SINA.Size = new System.Drawing.Size(45, 30);
            Button_DECHEX_TempComp_SINA.TabIndex = 20;
            Button_DECHEX_TempComp_SINA.Text = "HEX";
            ToolTip1.SetToolTip(Button_DECHEX_TempComp_SINA, "Click convert decimal value to hexadecimal (or the opposite)");
            Button_DECHEX_TempComp_SINA.UseVisualStyleBackColor = true;
            Button_DECHEX_TempComp_SINA.Click += new System.EventHandler(this.Button_DECHEX_TempComp_SINA_Click);
            // 
            // Button_RAWCOMP_TempOut_SINA
            // 
            Button_RAWCOMP_TempOut_SINA.FlatStyle = FlatStyle.Flat;
            Button_RAWCOMP_TempOut_SINA.ForeColor = System.Drawing.Color.FromArgb(0, 70, 173);
            Button_RAWCOMP_TempOut_SINA.Location = new System.Drawing.Point(173, 25);
            Button_RAWCOMP_TempOut_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_RAWCOMP_TempOut_SINA.Name = "Button_RAWCOMP_TempOut_SINA";
            Button_RAWCOMP_TempOut_SINA.Size = new System.Drawing.Size(115, 32);
            Button_RAWCOMP_TempOut_SINA.TabIndex = 16;
            Button_RAWCOMP_TempOut_SINA.Text = "Compensated";
            ToolTip1.SetToolTip(Button_RAWCOMP_TempOut_SINA, "Change Gyro Output to Raw or Compensated Temperature");
            Button_RAWCOMP_TempOut_SINA.UseVisualStyleBackColor = true;
            Button_RAWCOMP_TempOut_SINA.Click += new System.EventHandler(this.Button_RAWCOMP_TempOut_SINA_Click);
            // 
            // Button_ReadTempComp_SINA
            // 
            Button_ReadTempComp_SINA.FlatStyle = FlatStyle.Flat;
            Button_ReadTempComp_SINA.Location = new System.Drawing.Point(97, 334);
            Button_ReadTempComp_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_ReadTempComp_SINA.Name = "Button_ReadTempComp_SINA";
            Button_ReadTempComp_SINA.Size = new System.Drawing.Size(99, 32);
            Button_ReadTempComp_SINA.TabIndex = 14;
            Button_ReadTempComp_SINA.Text = "Read";
            ToolTip1.SetToolTip(Button_ReadTempComp_SINA, "Read temperature compensation coefficients from the System Register");
            Button_ReadTempComp_SINA.UseVisualStyleBackColor = true;
            Button_ReadTempComp_SINA.Click += new System.EventHandler(this.Button_ReadTempComp_SINA_Click);
            // 
            // Button_WriteTempComp_SINA
            // 
            Button_WriteTempComp_SINA.FlatStyle = FlatStyle.Flat;
            Button_WriteTempComp_SINA.Location = new System.Drawing.Point(337, 334);
            Button_WriteTempComp_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_WriteTempComp_SINA.Name = "Button_WriteTempComp_SINA";
            Button_WriteTempComp_SINA.Size = new System.Drawing.Size(99, 32);
            Button_WriteTempComp_SINA.TabIndex = 15;
            Button_WriteTempComp_SINA.Text = "Write";
            ToolTip1.SetToolTip(Button_WriteTempComp_SINA, "Write temperature compensation coefficients into the System Register");
            Button_WriteTempComp_SINA.UseVisualStyleBackColor = true;
            Button_WriteTempComp_SINA.Click += new System.EventHandler(this.Button_WriteTempComp_SINA_Click);
            // 
            // Button_DECHEX_TempComp
            // 
            Button_DECHEX_TempComp.FlatStyle = FlatStyle.Flat;
            Button_DECHEX_TempComp.Location = new System.Drawing.Point(481, 6);
            Button_DECHEX_TempComp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_DECHEX_TempComp.Name = "Button_DECHEX_TempComp";
            Button_DECHEX_TempComp.Size = new System.Drawing.Size(45, 30);
            Button_DECHEX_TempComp.TabIndex = 35;
            Button_DECHEX_TempComp.Text = "HEX";
            ToolTip1.SetToolTip(Button_DECHEX_TempComp, "Click convert decimal value to hexadecimal (or the opposite)");
            Button_DECHEX_TempComp.UseVisualStyleBackColor = true;
            Button_DECHEX_TempComp.Click += new System.EventHandler(this.Button_DECHEX_TempComp_Click);
            // 
            // Button_RAWCOMP_TempOut
            // 
            Button_RAWCOMP_TempOut.FlatStyle = FlatStyle.Flat;
            Button_RAWCOMP_TempOut.ForeColor = System.Drawing.Color.FromArgb(0, 70, 173);
            Button_RAWCOMP_TempOut.Location = new System.Drawing.Point(173, 25);
            Button_RAWCOMP_TempOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_RAWCOMP_TempOut.Name = "Button_RAWCOMP_TempOut";
            Button_RAWCOMP_TempOut.Size = new System.Drawing.Size(115, 32);
            Button_RAWCOMP_TempOut.TabIndex = 10;
            Button_RAWCOMP_TempOut.Text = "Compensated";
            ToolTip1.SetToolTip(Button_RAWCOMP_TempOut, "Change Gyro Output to Raw or Compensated Temperature");
            Button_RAWCOMP_TempOut.UseVisualStyleBackColor = true;
            Button_RAWCOMP_TempOut.Click += new System.EventHandler(this.Button_RAWCOMP_TempOut_Click);
            // 
            // Button_ReadTempComp
            // 
            Button_ReadTempComp.FlatStyle = FlatStyle.Flat;
            Button_ReadTempComp.Location = new System.Drawing.Point(97, 334);
            Button_ReadTempComp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_ReadTempComp.Name = "Button_ReadTempComp";
            Button_ReadTempComp.Size = new System.Drawing.Size(99, 32);
            Button_ReadTempComp.TabIndex = 26;
            Button_ReadTempComp.Text = "Read";
            ToolTip1.SetToolTip(Button_ReadTempComp, "Read temperature compensation coefficients from the System Register");
            Button_ReadTempComp.UseVisualStyleBackColor = true;
            Button_ReadTempComp.Click += new System.EventHandler(this.Button_ReadTempComp_Click);
            // 
            // Button_WriteTempComp
            // 
            Button_WriteTempComp.FlatStyle = FlatStyle.Flat;
            Button_WriteTempComp.Location = new System.Drawing.Point(337, 334);
            Button_WriteTempComp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_WriteTempComp.Name = "Button_WriteTempComp";
            Button_WriteTempComp.Size = new System.Drawing.Size(99, 32);
            Button_WriteTempComp.TabIndex = 27;
            Button_WriteTempComp.Text = "Write";
            ToolTip1.SetToolTip(Button_WriteTempComp, "Write temperature compensation coefficients into the System Register");
            Button_WriteTempComp.UseVisualStyleBackColor = true;
            Button_WriteTempComp.Click += new System.EventHandler(this.Button_WriteTempComp_Click);
            // 
            // Button_DECHEX_TempCal_SINA
            // 
            Button_DECHEX_TempCal_SINA.FlatStyle = FlatStyle.Flat;
            Button_DECHEX_TempCal_SINA.Location = new System.Drawing.Point(481, 5);
            Button_DECHEX_TempCal_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_DECHEX_TempCal_SINA.Name = "Button_DECHEX_TempCal_SINA";
            Button_DECHEX_TempCal_SINA.Size = new System.Drawing.Size(45, 32);
            Button_DECHEX_TempCal_SINA.TabIndex = 29;
            Button_DECHEX_TempCal_SINA.Text = "HEX";
            ToolTip1.SetToolTip(Button_DECHEX_TempCal_SINA, "Click convert decimal value to hexadecimal (or the opposite)");
            Button_DECHEX_TempCal_SINA.UseVisualStyleBackColor = true;
            Button_DECHEX_TempCal_SINA.Click += new System.EventHandler(this.Button_DECHEX_TempCal_SINA_Click);
            // 
            // Button_RAWCAL_TempOut_SINA
            // 
            Button_RAWCAL_TempOut_SINA.FlatStyle = FlatStyle.Flat;
            Button_RAWCAL_TempOut_SINA.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            Button_RAWCAL_TempOut_SINA.Location = new System.Drawing.Point(177, 25);
            Button_RAWCAL_TempOut_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_RAWCAL_TempOut_SINA.Name = "Button_RAWCAL_TempOut_SINA";
            Button_RAWCAL_TempOut_SINA.Size = new System.Drawing.Size(115, 32);
            Button_RAWCAL_TempOut_SINA.TabIndex = 19;
            Button_RAWCAL_TempOut_SINA.Text = "Raw";
            ToolTip1.SetToolTip(Button_RAWCAL_TempOut_SINA, "Change Temperature Output to Raw or Calibrated");
            Button_RAWCAL_TempOut_SINA.UseVisualStyleBackColor = true;
            Button_RAWCAL_TempOut_SINA.Click += new System.EventHandler(this.Button_RAWCAL_TempOut_SINA_Click);
            // 
            // Button_ReadTempCal_SINA
            // 
            Button_ReadTempCal_SINA.FlatStyle = FlatStyle.Flat;
            Button_ReadTempCal_SINA.Location = new System.Drawing.Point(101, 213);
            Button_ReadTempCal_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_ReadTempCal_SINA.Name = "Button_ReadTempCal_SINA";
            Button_ReadTempCal_SINA.Size = new System.Drawing.Size(99, 32);
            Button_ReadTempCal_SINA.TabIndex = 27;
            Button_ReadTempCal_SINA.Text = "Read";
            ToolTip1.SetToolTip(Button_ReadTempCal_SINA, "Read temperature sensor calibration coefficients from the System Register");
            Button_ReadTempCal_SINA.UseVisualStyleBackColor = true;
            Button_ReadTempCal_SINA.Click += new System.EventHandler(this.Button_ReadTempCal_SINA_Click);
            // 
            // Button_WriteTempCal_SINA
            // 
            Button_WriteTempCal_SINA.FlatStyle = FlatStyle.Flat;
            Button_WriteTempCal_SINA.Location = new System.Drawing.Point(317, 213);
            Button_WriteTempCal_SINA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_WriteTempCal_SINA.Name = "Button_WriteTempCal_SINA";
            Button_WriteTempCal_SINA.Size = new System.Drawing.Size(99, 32);
            Button_WriteTempCal_SINA.TabIndex = 28;
            Button_WriteTempCal_SINA.Text = "Write";
            ToolTip1.SetToolTip(Button_WriteTempCal_SINA, "Write temperature sensor calibration coefficients into the System Register");
            Button_WriteTempCal_SINA.UseVisualStyleBackColor = true;
            Button_WriteTempCal_SINA.Click += new System.EventHandler(this.Button_WriteTempCal_SINA_Click);
            // 
            // Button_DECHEX_TempCal
            // 
            Button_DECHEX_TempCal.FlatStyle = FlatStyle.Flat;
            Button_DECHEX_TempCal.Location = new System.Drawing.Point(481, 5);
            Button_DECHEX_TempCal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_DECHEX_TempCal.Name = "Button_DECHEX_TempCal";
            Button_DECHEX_TempCal.Size = new System.Drawing.Size(45, 32);
            Button_DECHEX_TempCal.TabIndex = 25;
            Button_DECHEX_TempCal.Text = "HEX";
            ToolTip1.SetToolTip(Button_DECHEX_TempCal, "Click convert decimal value to hexadecimal (or the opposite)");
            Button_DECHEX_TempCal.UseVisualStyleBackColor = true;
            Button_DECHEX_TempCal.Click += new System.EventHandler(this.Button_DECHEX_TempCal_Click);
            // 
            // Button_RAWCAL_TempOut
            // 
            Button_RAWCAL_TempOut.FlatStyle = FlatStyle.Flat;
            Button_RAWCAL_TempOut.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            Button_RAWCAL_TempOut.Location = new System.Drawing.Point(177, 25);
            Button_RAWCAL_TempOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_RAWCAL_TempOut.Name = "Button_RAWCAL_TempOut";
            Button_RAWCAL_TempOut.Size = new System.Drawing.Size(115, 32);
            Button_RAWCAL_TempOut.TabIndex = 15;
            Button_RAWCAL_TempOut.Text = "Raw";
            ToolTip1.SetToolTip(Button_RAWCAL_TempOut, "Change Temperature Output to Raw or Calibrated");
            Button_RAWCAL_TempOut.UseVisualStyleBackColor = true;
            Button_RAWCAL_TempOut.Click += new System.EventHandler(this.Button_RAWCAL_TempOut_Click);
            // 
            // Button_ReadTempCal
            // 
            Button_ReadTempCal.FlatStyle = FlatStyle.Flat;
            Button_ReadTempCal.Location = new System.Drawing.Point(101, 213);
            Button_ReadTempCal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_ReadTempCal.Name = "Button_ReadTempCal";
            Button_ReadTempCal.Size = new System.Drawing.Size(99, 32);
            Button_ReadTempCal.TabIndex = 23;
            Button_ReadTempCal.Text = "Read";
            ToolTip1.SetToolTip(Button_ReadTempCal, "Read temperature sensor calibration coefficients from the System Register");
            Button_ReadTempCal.UseVisualStyleBackColor = true;
            Button_ReadTempCal.Click += new System.EventHandler(this.Button_ReadTempCal_Click);
            // 
            // Button_WriteTempCal
            // 
            Button_WriteTempCal.FlatStyle = FlatStyle.Flat;
            Button_WriteTempCal.Location = new System.Drawing.Point(317, 213);
            Button_WriteTempCal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Button_WriteTempCal.Name = "Button_WriteTempCal";
            Button_WriteTempCal.Size = new System.Drawing.Size(99, 32);
            Button_WriteTempCal.TabIndex = 24;
            Button_WriteTempCal.Text = "Write";
            ToolTip1.SetToolTip(Button_WriteTempCal, "Write temperature sensor calibration coefficients into the System Register");
            Button_WriteTempCal.UseVisualStyleBackColor = true;
            Button_WriteTempCal.Click += new System.EventHandler(this.Button_WriteTempCal_Click);
            // 
            // label_b07
            // 
            label_b07.AutoSize = true;
            label_b07.Location = new System.Drawing.Point(214, 230);
            label_b07.Name = "label_b07";
            label_b07.Size = new System.Drawing.Size(18, 19);
            label_b07.TabIndex = 78;
            label_b07.Text = "0";
            ToolTip1.SetToolTip(label_b07, "DEMOD_OUT_SAT : 1: Saturation occurred at the demodulation output");
            // 
            // label_b06
            // 
            label_b06.AutoSize = true;
            label_b06.Location = new System.Drawing.Point(214, 207);
            label_b06.Name = "label_b06";
            label_b06.Size = new System.Drawing.Size(18, 19);
            label_b06.TabIndex = 77;
            label_b06.Text = "0";
            ToolTip1.SetToolTip(label_b06, "-- : not used");
            // 
            // label_b05
            // 
            label_b05.AutoSize = true;
            label_b05.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b05.Location = new System.Drawing.Point(214, 184);
            label_b05.Name = "label_b05";
            label_b05.Size = new System.Drawing.Size(18, 19);
            label_b05.TabIndex = 76;
            label_b05.Text = "0";
            ToolTip1.SetToolTip(label_b05, "Temperature Output");
            // 
            // label_b04
            // 
            label_b04.AutoSize = true;
            label_b04.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b04.Location = new System.Drawing.Point(214, 161);
            label_b04.Name = "label_b04";
            label_b04.Size = new System.Drawing.Size(18, 19);
            label_b04.TabIndex = 75;
            label_b04.Text = "0";
            ToolTip1.SetToolTip(label_b04, "Temperature Output");
            // 
            // label_b03
            // 
            label_b03.AutoSize = true;
            label_b03.Location = new System.Drawing.Point(214, 138);
            label_b03.Name = "label_b03";
            label_b03.Size = new System.Drawing.Size(18, 19);
            label_b03.TabIndex = 74;
            label_b03.Text = "0";
            ToolTip1.SetToolTip(label_b03, "Self Test");
            // 
            // label_b02
            // 
            label_b02.AutoSize = true;
            label_b02.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b02.Location = new System.Drawing.Point(214, 115);
            label_b02.Name = "label_b02";
            label_b02.Size = new System.Drawing.Size(18, 19);
            label_b02.TabIndex = 73;
            label_b02.Text = "0";
            ToolTip1.SetToolTip(label_b02, "Sensor Output");
            // 
            // label_b01
            // 
            label_b01.AutoSize = true;
            label_b01.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b01.Location = new System.Drawing.Point(214, 92);
            label_b01.Name = "label_b01";
            label_b01.Size = new System.Drawing.Size(18, 19);
            label_b01.TabIndex = 72;
            label_b01.Text = "0";
            ToolTip1.SetToolTip(label_b01, "Sensor Output");
            // 
            // label_b00
            // 
            label_b00.AutoSize = true;
            label_b00.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b00.Location = new System.Drawing.Point(215, 69);
            label_b00.Name = "label_b00";
            label_b00.Size = new System.Drawing.Size(18, 19);
            label_b00.TabIndex = 71;
            label_b00.Text = "0";
            ToolTip1.SetToolTip(label_b00, "Sensor Output");
            // 
            // label_b17
            // 
            label_b17.AutoSize = true;
            label_b17.Location = new System.Drawing.Point(195, 230);
            label_b17.Name = "label_b17";
            label_b17.Size = new System.Drawing.Size(18, 19);
            label_b17.TabIndex = 70;
            label_b17.Text = "0";
            ToolTip1.SetToolTip(label_b17, "DECI_OUT_SAT : 1: Saturation occurred at the decimation output");
            // 
            // label_b16
            // 
            label_b16.AutoSize = true;
            label_b16.Location = new System.Drawing.Point(195, 207);
            label_b16.Name = "label_b16";
            label_b16.Size = new System.Drawing.Size(18, 19);
            label_b16.TabIndex = 69;
            label_b16.Text = "0";
            ToolTip1.SetToolTip(label_b16, "-- : not used");
            // 
            // label_b15
            // 
            label_b15.AutoSize = true;
            label_b15.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b15.Location = new System.Drawing.Point(195, 184);
            label_b15.Name = "label_b15";
            label_b15.Size = new System.Drawing.Size(18, 19);
            label_b15.TabIndex = 68;
            label_b15.Text = "0";
            ToolTip1.SetToolTip(label_b15, "Temperature Output");
            // 
            // label_b14
            // 
            label_b14.AutoSize = true;
            label_b14.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b14.Location = new System.Drawing.Point(195, 161);
            label_b14.Name = "label_b14";
            label_b14.Size = new System.Drawing.Size(18, 19);
            label_b14.TabIndex = 67;
            label_b14.Text = "0";
            ToolTip1.SetToolTip(label_b14, "Temperature Output");
            // 
            // label_b13
            // 
            label_b13.AutoSize = true;
            label_b13.Location = new System.Drawing.Point(195, 138);
            label_b13.Name = "label_b13";
            label_b13.Size = new System.Drawing.Size(18, 19);
            label_b13.TabIndex = 66;
            label_b13.Text = "0";
            ToolTip1.SetToolTip(label_b13, "Sense Reset");
            // 
            // label_b12
            // 
            label_b12.AutoSize = true;
            label_b12.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b12.Location = new System.Drawing.Point(195, 115);
            label_b12.Name = "label_b12";
            label_b12.Size = new System.Drawing.Size(18, 19);
            label_b12.TabIndex = 65;
            label_b12.Text = "0";
            ToolTip1.SetToolTip(label_b12, "Sensor Output");
            // 
            // label_b11
            // 
            label_b11.AutoSize = true;
            label_b11.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b11.Location = new System.Drawing.Point(195, 92);
            label_b11.Name = "label_b11";
            label_b11.Size = new System.Drawing.Size(18, 19);
            label_b11.TabIndex = 64;
            label_b11.Text = "0";
            ToolTip1.SetToolTip(label_b11, "Sensor Output");
            // 
            // label_b10
            // 
            label_b10.AutoSize = true;
            label_b10.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b10.Location = new System.Drawing.Point(195, 69);
            label_b10.Name = "label_b10";
            label_b10.Size = new System.Drawing.Size(18, 19);
            label_b10.TabIndex = 63;
            label_b10.Text = "0";
            ToolTip1.SetToolTip(label_b10, "Sensor Output");
            // 
            // label_b27
            // 
            label_b27.AutoSize = true;
            label_b27.Location = new System.Drawing.Point(176, 230);
            label_b27.Name = "label_b27";
            label_b27.Size = new System.Drawing.Size(18, 19);
            label_b27.TabIndex = 62;
            label_b27.Text = "0";
            ToolTip1.SetToolTip(label_b27, "-- : not used");
            // 
            // label_b26
            // 
            label_b26.AutoSize = true;
            label_b26.Location = new System.Drawing.Point(176, 207);
            label_b26.Name = "label_b26";
            label_b26.Size = new System.Drawing.Size(18, 19);
            label_b26.TabIndex = 61;
            label_b26.Text = "0";
            ToolTip1.SetToolTip(label_b26, "pfdlkdet : PFD lock detector output. 0: Free-running VCO, 1: Locked PLL");
            // 
            // label_b25
            // 
            label_b25.AutoSize = true;
            label_b25.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b25.Location = new System.Drawing.Point(176, 184);
            label_b25.Name = "label_b25";
            label_b25.Size = new System.Drawing.Size(18, 19);
            label_b25.TabIndex = 60;
            label_b25.Text = "0";
            ToolTip1.SetToolTip(label_b25, "Temperature Output");
            // 
            // label_b24
            // 
            label_b24.AutoSize = true;
            label_b24.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b24.Location = new System.Drawing.Point(176, 161);
            label_b24.Name = "label_b24";
            label_b24.Size = new System.Drawing.Size(18, 19);
            label_b24.TabIndex = 59;
            label_b24.Text = "0";
            ToolTip1.SetToolTip(label_b24, "Temperature Output");
            // 
            // label_b23
            // 
            label_b23.AutoSize = true;
            label_b23.Location = new System.Drawing.Point(176, 138);
            label_b23.Name = "label_b23";
            label_b23.Size = new System.Drawing.Size(18, 19);
            label_b23.TabIndex = 58;
            label_b23.Text = "0";
            ToolTip1.SetToolTip(label_b23, "Drive Startup");
            // 
            // label_b22
            // 
            label_b22.AutoSize = true;
            label_b22.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b22.Location = new System.Drawing.Point(176, 115);
            label_b22.Name = "label_b22";
            label_b22.Size = new System.Drawing.Size(18, 19);
            label_b22.TabIndex = 57;
            label_b22.Text = "0";
            ToolTip1.SetToolTip(label_b22, "Sensor Output");
            // 
            // label_b21
            // 
            label_b21.AutoSize = true;
            label_b21.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b21.Location = new System.Drawing.Point(176, 92);
            label_b21.Name = "label_b21";
            label_b21.Size = new System.Drawing.Size(18, 19);
            label_b21.TabIndex = 56;
            label_b21.Text = "0";
            ToolTip1.SetToolTip(label_b21, "Sensor Output");
            // 
            // label_b20
            // 
            label_b20.AutoSize = true;
            label_b20.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b20.Location = new System.Drawing.Point(176, 69);
            label_b20.Name = "label_b20";
            label_b20.Size = new System.Drawing.Size(18, 19);
            label_b20.TabIndex = 55;
            label_b20.Text = "0";
            ToolTip1.SetToolTip(label_b20, "Sensor Output");
            // 
            // label_b37
            // 
            label_b37.AutoSize = true;
            label_b37.Location = new System.Drawing.Point(157, 230);
            label_b37.Name = "label_b37";
            label_b37.Size = new System.Drawing.Size(18, 19);
            label_b37.TabIndex = 54;
            label_b37.Text = "0";
            ToolTip1.SetToolTip(label_b37, "SNSFILTOUT_SAT : 1: Saturation occurred at the sense demodulation filter output");
            // 
            // label_b36
            // 
            label_b36.AutoSize = true;
            label_b36.Location = new System.Drawing.Point(157, 207);
            label_b36.Name = "label_b36";
            label_b36.Size = new System.Drawing.Size(18, 19);
            label_b36.TabIndex = 53;
            label_b36.Text = "0";
            ToolTip1.SetToolTip(label_b36, "drvstrtupb : 0: Gyro still in startup mode, 1: Gyro settles to normal mode");
            // 
            // label_b35
            // 
            label_b35.AutoSize = true;
            label_b35.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b35.Location = new System.Drawing.Point(157, 184);
            label_b35.Name = "label_b35";
            label_b35.Size = new System.Drawing.Size(18, 19);
            label_b35.TabIndex = 52;
            label_b35.Text = "0";
            ToolTip1.SetToolTip(label_b35, "Temperature Output");
            // 
            // label_b34
            // 
            label_b34.AutoSize = true;
            label_b34.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b34.Location = new System.Drawing.Point(157, 161);
            label_b34.Name = "label_b34";
            label_b34.Size = new System.Drawing.Size(18, 19);
            label_b34.TabIndex = 51;
            label_b34.Text = "0";
            ToolTip1.SetToolTip(label_b34, "Temperature Output");
            // 
            // label_b33
            // 
            label_b33.AutoSize = true;
            label_b33.Location = new System.Drawing.Point(157, 138);
            label_b33.Name = "label_b33";
            label_b33.Size = new System.Drawing.Size(18, 19);
            label_b33.TabIndex = 50;
            label_b33.Text = "0";
            ToolTip1.SetToolTip(label_b33, "PLL Lock");
            // 
            // label_b32
            // 
            label_b32.AutoSize = true;
            label_b32.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b32.Location = new System.Drawing.Point(157, 115);
            label_b32.Name = "label_b32";
            label_b32.Size = new System.Drawing.Size(18, 19);
            label_b32.TabIndex = 49;
            label_b32.Text = "0";
            ToolTip1.SetToolTip(label_b32, "Sensor Output");
            // 
            // label_b31
            // 
            label_b31.AutoSize = true;
            label_b31.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b31.Location = new System.Drawing.Point(157, 92);
            label_b31.Name = "label_b31";
            label_b31.Size = new System.Drawing.Size(18, 19);
            label_b31.TabIndex = 48;
            label_b31.Text = "0";
            ToolTip1.SetToolTip(label_b31, "Sensor Output");
            // 
            // label_b30
            // 
            label_b30.AutoSize = true;
            label_b30.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b30.Location = new System.Drawing.Point(157, 69);
            label_b30.Name = "label_b30";
            label_b30.Size = new System.Drawing.Size(18, 19);
            label_b30.TabIndex = 47;
            label_b30.Text = "0";
            ToolTip1.SetToolTip(label_b30, "Sensor Output");
            // 
            // label_b47
            // 
            label_b47.AutoSize = true;
            label_b47.Location = new System.Drawing.Point(138, 230);
            label_b47.Name = "label_b47";
            label_b47.Size = new System.Drawing.Size(18, 19);
            label_b47.TabIndex = 46;
            label_b47.Text = "0";
            ToolTip1.SetToolTip(label_b47, "DRVFILTOUT_SAT : 1: Saturation occurred at the drive demodulation filter output");
            // 
            // label_b46
            // 
            label_b46.AutoSize = true;
            label_b46.Location = new System.Drawing.Point(138, 207);
            label_b46.Name = "label_b46";
            label_b46.Size = new System.Drawing.Size(18, 19);
            label_b46.TabIndex = 45;
            label_b46.Text = "0";
            ToolTip1.SetToolTip(label_b46, "snssdrst : 0: Normal operation, 1: Sense Sigma-Delta reset");
            // 
            // label_b45
            // 
            label_b45.AutoSize = true;
            label_b45.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b45.Location = new System.Drawing.Point(138, 184);
            label_b45.Name = "label_b45";
            label_b45.Size = new System.Drawing.Size(18, 19);
            label_b45.TabIndex = 44;
            label_b45.Text = "0";
            ToolTip1.SetToolTip(label_b45, "Temperature Output");
            // 
            // label_b44
            // 
            label_b44.AutoSize = true;
            label_b44.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b44.Location = new System.Drawing.Point(138, 161);
            label_b44.Name = "label_b44";
            label_b44.Size = new System.Drawing.Size(18, 19);
            label_b44.TabIndex = 43;
            label_b44.Text = "0";
            ToolTip1.SetToolTip(label_b44, "Temperature Output");
            // 
            // label_b43
            // 
            label_b43.AutoSize = true;
            label_b43.Location = new System.Drawing.Point(138, 138);
            label_b43.Name = "label_b43";
            label_b43.Size = new System.Drawing.Size(18, 19);
            label_b43.TabIndex = 42;
            label_b43.Text = "0";
            ToolTip1.SetToolTip(label_b43, "IBIST");
            // 
            // label_b42
            // 
            label_b42.AutoSize = true;
            label_b42.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b42.Location = new System.Drawing.Point(138, 115);
            label_b42.Name = "label_b42";
            label_b42.Size = new System.Drawing.Size(18, 19);
            label_b42.TabIndex = 41;
            label_b42.Text = "0";
            ToolTip1.SetToolTip(label_b42, "Sensor Output");
            // 
            // label_b41
            // 
            label_b41.AutoSize = true;
            label_b41.ForeColor = System.Drawing.Color.FromArgb(128, 130, 132);
            label_b41.Location = new System.Drawing.Point(138, 92);
            label_b41.Name = "label_b41";
            label_b41.Size = new System.Drawing.Size(18, 19);
            label_b41.TabIndex = 40;
            label_b41.Text = "0";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
