/*
 * Gathers application-wide values in one class: timing and chart defaults, interface colours, a
 * version string, math and reference constants, three FIR coefficient tables and the text codes
 * for sensor commands. The const members are fixed at compile time, while the static fields are
 * set once when the class is first used and stay writable by any code. The catalogue passes the
 * coefficient tables by reference into each Sensor, so every sensor built from a table shares that
 * one array.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Evaluation_Tool.Sources_Files.Class
{
    public class Constants
    {
        /// <summary>
        /// DateTime and Color values cannot be declared const, so these are static fields instead.
        /// </summary>
        public static DateTime REF_DATETIME = new DateTime(2000, 12, 31);
        public const int DATARATE_DEFAULT_SUT = 1000;
        public const int ACQ_TIME_SUT = 3000;

        /// <summary>
        /// COLOR_BLUE matches the RGB value hard-coded for the header strip and button in the
        /// product selection form.
        /// </summary>
        public static Color COLOR_BLUE = Color.FromArgb(0, 70, 173);
        public static Color COLOR_GREY = Color.FromArgb(136, 139, 141);
        public static Color COLOR_RED = Color.FromArgb(162, 22, 54);

        public static string SOFTWARE_VERS = Application.ProductVersion.Substring(0, 5);

        public const int NB_POINTS = 50;
        public const int DEFAULT_ACQ_TIME = 30;
        public const int DEFAULT_NB_PTS_CHART = 400;
        /// <summary>
        /// Rounded to eleven decimals, so slightly coarser than Math.PI and Math.Sqrt(2).
        /// </summary>
        public const double MATH_PI = 3.14159265359;
        public const double MATH_ROOT2 = 1.41421356237;

        public const double V_VREF = 4.4;

        // For FIR computing
        public static double[] FIR_GYPRO1000Hz = {0.008343267095683986,0.007149583224306668,0.0014492517668356205,-0.01331060569409418,-0.0345042249128654,-0.053675798671946655,-0.05866861647110748,-0.03857434732652084,0.01033141819616749,0.08087666209830395,0.15569629640166371,0.2128725965553248,0.23427451265344562,0.2128725965553248,0.15569629640166371,0.08087666209830395,0.01033141819616749,-0.03857434732652084,-0.05866861647110748,-0.053675798671946655,-0.0345042249128654,-0.01331060569409418,0.0014492517668356205,0.007149583224306668,0.008343267095683986};
        /// <summary>
        /// Each FIR table holds 25 coefficients mirrored about the 13th, so the filter is symmetric
        /// and has linear phase; keep that shape when editing a table, and note that changing an
        /// element reaches every sensor sharing the array.
        /// </summary>
        public static double[] FIR_GYPRO200Hz = { -0.014185784140158158, 0.014552717341445427, 0.011456023406436073, -0.01101174022714902, 0.02925342484670507, -0.02789877441814816, 0.021081131401136856, 0.007287855735155971, -0.04740195183988407, 0.09785835494451858, -0.14486192970939848, 0.17953765927665313, 0.8082903364391779, 0.17953765927665313, -0.14486192970939848, 0.09785835494451858, -0.04740195183988407, 0.007287855735155971, 0.021081131401136856, -0.02789877441814816, 0.02925342484670507, -0.01101174022714902, 0.011456023406436073, 0.014552717341445427, -0.014185784140158158 };
        public static double[] FIR_AXO1000Hz = { -0.0004357131208540958, -0.0018503586435695534, -0.004791511428897265, -0.009024284625110773, -0.012795947418126879, -0.012581111321728783, -0.0038650726266601914, 0.01698238287413333, 0.05041145111975716, 0.09216812816314973, 0.13363685371583794, 0.16433123227997062, 0.1756662720466612, 0.16433123227997062, 0.13363685371583794, 0.09216812816314973, 0.05041145111975716, 0.01698238287413333, -0.0038650726266601914, -0.012581111321728783, -0.012795947418126879, -0.009024284625110773, -0.004791511428897265, -0.0018503586435695534, -0.0004357131208540958 };

        public const string ASSIOCIATED_FW = "24"; //firmware asseiociated to this release of the software TET

        public const int TRANSFERT_USB = 50;

        // Sensor SPI command 

        public const string SPICMD_sensorOutputRead                 = "1";
        public const string SPICMD_sensorGoutSel                    = "2";
        public const string SPICMD_sensorWriteTempCompensation      = "3";
        public const string SPICMD_sensorReadTempCompensation       = "4";
        public const string SPICMD_sensorToutSel                    = "5";
        public const string SPICMD_sensorWriteTempCalibration       = "6";
        public const string SPICMD_sensorReadTempCalibration        = "7";
        /// <summary>
        /// No command uses code 8; the numbering jumps from 7 to 9.
        /// </summary>
        public const string SPICMD_sensorHardwareSelfTest           = "9";
        public const string SPICMD_sensorStartupTime                = "10";
        public const string SPICMD_sensorMTPSlotsNumber             = "11";     
        public const string SPICMD_sensorWriteTempCompensationMTP   = "12";
        public const string SPICMD_sensorWriteTempCalibrationMTP    = "13";
        public const string SPICMD_sensorUpdateMTPSlotNumber        = "14";
        public const string SPICMD_sensorUID                        = "15";
        public const string SPICMD_sensorProductName                = "16";
        public const string SPICMD_EVBVersion                       = "17";
        public const string SPICMD_sensorReadAllSR                  = "18";
        public const string SPICMD_sensorWriteAllSR                 = "19";
        public const string SPICMD_sensorReadSR                     = "20";
        public const string SPICMD_sensorWriteSR                    = "21";
        public const string SPICMD_sensorReadMTP                    = "22";
        public const string SPICMD_sensorReadSPI                    = "23";
        public const string SPICMD_lantelixFirmwareVersion           = "24";
    }
}
