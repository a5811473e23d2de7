/*
 * Covers the Others page on a SARA board, and startup-time measurement on separate GYPRO4300
 * sessions. xUnit builds a new test-class instance for each fact, so the constructor returns to
 * that page before every fact, and Busy checks the acquisition worker. The support-package fact
 * first shows that Cancel starts nothing. It then runs the real 30 s support acquisition and
 * checks the three UID-named files it writes under the startup folder. The sensor-info file is
 * also checked against the host's OS name, read from /etc/os-release.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class OthersTests : IClassFixture<Sara>
    {
        private readonly Session s;

        public OthersTests(Sara board)
        {
            s = board.S;
            Ui.Run(() => s.Click("main_button4"));
        }

        private bool Busy()
        {
            return s.Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy;
        }

        [Fact]
        public void SelfTestCheckShowsBothResults()
        {
            Ui.Run(() =>
            {
                s.Click("Button_ST_Check");
                Assert.True(s.Shows("PictureBox_ST_Analog", Properties.Resources.check_green));
                Assert.True(s.Shows("PictureBox_ST_Logic", Properties.Resources.check_green));
                Assert.Equal("Check", s.Label("Button_ST_Check"));
                // The port is left quiet: the next command gets its own answer.
                s.Click("Button_ST_Check");
                Assert.True(s.Shows("PictureBox_ST_Analog", Properties.Resources.check_green));
            });
        }

        [Fact]
        public void SupportPackageWritesItsThreeFilesAndCancelStartsNothing()
        {
            // After a 1 s reading, Cancel in the confirmation starts nothing.
            Ui.Run(() =>
            {
                s.Click("main_button1");
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
            });
            s.Acquire("btn_ReadingOutput");
            Ui.Run(() => s.Click("main_button4"));
            Assert.StartsWith("This process will create 3 text files", s.ClickAnswering("Button_CheckTest", "Cancel"));
            // The short wait gives a wrongly started worker time to show as busy before it is
            // checked.
            System.Threading.Thread.Sleep(300);
            Ui.Run(() =>
            {
                Assert.False(Busy());
                Assert.True(s.Get<Button>("Button_Power").Enabled);
                s.Click("Button_ST_Check");
                Assert.True(s.Shows("PictureBox_ST_Analog", Properties.Resources.check_green));
            });

            string folder = Path.Combine(Application.StartupPath, "Support");
            s.ClickAnswering("Button_CheckTest", "OK");
            // The worker is awaited first, so the message box handled next belongs to the end of
            // this run.
            Ui.Until(() => Busy(), 10, "the support acquisition");
            // The run lasts 30 s; opening the folder afterwards is refused here (no desktop shell),
            // which the program reports in a message box.
            Ui.Answer("MessageBoxForm", "OK", 60);
            Ui.Until(() => s.Get<Button>("Button_Power").Enabled, 10, "the end of the support run");

            string[] read = File.ReadAllLines(Path.Combine(folder, "UID0123_SupportRead.txt"));
            Assert.Equal("Angular Rate [°/s];Temperature [LSB];Self-Test", read[0]);
            // Over 30 s, 15000 to 31000 lines means about 500 to 1030 frames a second, the same
            // rate the 1 s record check accepts.
            Assert.InRange(read.Length, 15000, 31000);
            // The last row holds all three fields, so the file was not cut off mid-line.
            Assert.Equal(3, read[read.Length - 1].Split(';').Length);

            string[] registers = File.ReadAllLines(Path.Combine(folder, "UID0123_SupportSystemRegister.txt"));
            Assert.Equal(61, registers.Length);
            // Each of the 61 register lines must parse as an unsigned integer, or ulong.Parse
            // throws and the fact fails.
            Assert.All(registers, r => ulong.Parse(r));

            string info = File.ReadAllText(Path.Combine(folder, "UID0123_SupportSensorInfo.txt"));
            Assert.Contains("Product Reference : GYPRO2300\r\nEVB Version  : EVB 3.0\r\nProduct UID : UID0123\r\nASIC Version : SARA_B\r\nAnalog Self Test : Yes", info);
            // Substring(12) drops the 12 characters of "PRETTY_NAME=", and Trim removes the
            // surrounding quotes.
            string os = File.ReadAllLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME=")).Substring(12).Trim('"');
            Assert.Contains("OS and Environment : " + os + "(", info);
            Ui.Run(() => Assert.Equal(100, s.Get<iTalk_ProgressBar>("pgb_OthersSupport").Value));
        }
    }

    public class StartupTimeTests
    {
        [Fact]
        public void StartupTimeIsMeasuredOnEvb21AndDisabledOnEvb20()
        {
            // Per the fact's name, the second argument selects EVB 2.1 here and EVB 2.0 below.
            using (Session s = new Session("GYPRO4300", "21"))
            {
                Ui.Run(() => s.Click("main_button4"));
                s.Acquire("btn_StartupTime");
                Ui.Run(() =>
                {
                    string label = s.Label("lbl_Startuptime");
                    Assert.StartsWith("Startup Time :\r\n", label);
                    // Substring(16) drops the 16 characters of "Startup Time :\r\n", so "0.12 s"
                    // leaves 0.12 once " s" is removed.
                    Assert.InRange(double.Parse(label.Substring(16).Replace(" s", "")), 0.05, 1);
                    Assert.Equal(3000, s.Values("chart_Startuptime", "Rate_Startup").Length);
                    Assert.Equal("Start", s.Label("btn_StartupTime"));
                });
            }
            using (Session s = new Session("GYPRO4300", "20"))
            {
                // On EVB 2.0 the startup-time group is disabled, so nothing is measured.
                Ui.Run(() => Assert.False(s.Get<GroupBox>("gb_OthersStartupTime").Enabled));
            }
        }
    }
}
