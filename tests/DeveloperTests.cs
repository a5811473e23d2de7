using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evaluation_Tool.Sources_Files.Class;
using Xunit;

namespace Evaluation_Tool.Tests
{
    /// <summary>The developer panel, revealed by Ctrl+Alt+D in the support text box.</summary>
    static class Developer
    {
        public static void Open(Session s)
        {
            Ui.Run(() =>
            {
                Priv.Call(s.Main, "TextBox_Debug_KeyDown", s.Get<TextBox>("tb_OthersSupport"), new KeyEventArgs(Keys.D | Keys.Control | Keys.Alt));
                s.Click("main_button6");
            });
        }

        /// <summary>Memory read of bits lsb..msb at an address, as the panel shows it.</summary>
        public static long Read(Session s, int address, int lsb = 0, int msb = 31)
        {
            return Ui.Run(() =>
            {
                Field(s, address, lsb, msb);
                s.Click("Button_MemoryRead");
                return long.Parse(s.Label("TextBox_MemoryData"));
            });
        }

        public static void Write(Session s, int address, long data, int lsb = 0, int msb = 31)
        {
            Ui.Run(() =>
            {
                Field(s, address, lsb, msb);
                s.Get<TextBox>("TextBox_MemoryData").Text = data.ToString();
                s.Click("Button_MemoryWrite");
            });
        }

        private static void Field(Session s, int address, int lsb, int msb)
        {
            s.Get<TextBox>("TextBox_MemoryAddress").Text = address.ToString();
            s.Get<FlatUI.FlatTrackBar>("flatTrackBar1").Value = lsb;
            s.Get<FlatUI.FlatTrackBar>("flatTrackBar2").Value = msb;
        }
    }

    public class SinaDeveloperTests : IClassFixture<Sina>
    {
        private readonly Session s;

        public SinaDeveloperTests(Sina board)
        {
            s = board.S;
            Developer.Open(s);
            Ui.Run(() => s.Get<RadioButton>("RadioButton_SR").Checked = true);
        }

        [Fact]
        public void DemodPhaseWritesItsFieldOfRegister32Only()
        {
            long before = Developer.Read(s, 32);
            Ui.Run(() =>
            {
                s.Get<TextBox>("TextBox_Demodphase").Text = "5";
                s.Click("Button_PhaseWrite");
                s.Get<TextBox>("TextBox_Demodphase").Text = "";
                s.Click("Button_PhaseRead");
                Assert.Equal("5", s.Label("TextBox_Demodphase"));
            });
            Assert.Equal((before & 0xF03FFFFF) | (5L << 22), Developer.Read(s, 32));
        }

        [Fact]
        public void MemoryFieldWriteKeepsTheOtherBitsAndOtpIsReadOnly()
        {
            Developer.Write(s, 5, 0x12345678);
            // Bits 4..11 take 0xBC; the rest of the register stays.
            Developer.Write(s, 5, 0xBC, 4, 11);
            Assert.Equal(0x12345BC8, Developer.Read(s, 5));
            Assert.Equal(0xBC, Developer.Read(s, 5, 4, 11));
            Assert.Equal(0xB, Developer.Read(s, 5, 8, 11));
            // Data wider than the field is cut to it.
            Developer.Write(s, 5, 0x3BC, 4, 11);
            Assert.Equal(0x12345BC8, Developer.Read(s, 5));
            // Address 0 goes out as -1 and still means register 0.
            Developer.Write(s, 0, 77);
            Assert.Equal(77, Developer.Read(s, 0));

            Ui.Run(() =>
            {
                s.Get<TextBox>("TextBox_MemoryAddress").Text = "5";
                s.Get<FlatUI.FlatTrackBar>("flatTrackBar1").Value = 12;
                s.Get<FlatUI.FlatTrackBar>("flatTrackBar2").Value = 11;
                s.Get<TextBox>("TextBox_MemoryData").Text = "99";
                s.Click("Button_MemoryRead");
                Assert.Equal("LSB > MSB", s.Label("flatAlertBox_Main"));
                Assert.Equal("99", s.Label("TextBox_MemoryData"));

                s.Get<RadioButton>("RadioButton_OTP").Checked = true;
                Assert.False(s.Get<Button>("Button_MemoryWrite").Enabled);
            });
            // The OTP word keeps its factory value.
            Assert.NotEqual(0x12345BC8, Developer.Read(s, 5));
            Ui.Run(() => s.Get<RadioButton>("RadioButton_SR").Checked = true);

            Ui.Run(() => s.Get<TextBox>("TextBox_MemoryAddress").Text = "83");
            Assert.Equal("Error : address value should be comprised between 0 and 82 for SINA and 0 and 60 for SARA", s.ClickAnswering("Button_MemoryRead", "OK"));
        }

        [Fact]
        public void ReadAllSrListsEveryRegister()
        {
            Developer.Write(s, 82, 4242);
            Ui.Run(() =>
            {
                s.Click("Button_SR_ReadAll");
                string[] lines = s.Label("TextBox_All_SR").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(83, lines.Length);
                Assert.Equal("82\t4242", lines[82]);
                Assert.All(lines.Select((l, i) => l.Split('\t')), f => ulong.Parse(f[1]));
            });
        }

        [Fact]
        public void SpiDumpShowsEachBitAndItsHealth()
        {
            Ui.Run(() =>
            {
                s.Click("button_SPIRegister_Read");
                string Bits(int b) => string.Concat(Enumerable.Range(0, 8).Reverse().Select(bit => s.Label("label_b" + bit + b)));
                // Byte 0 bit 7 is data-ready; bytes 6 and 7 are the healthy status levels.
                Assert.Equal('1', Bits(0)[0]);
                Assert.Equal("10101100", Bits(6));
                Assert.Equal("00000000", Bits(7));
                foreach (string label in new[] { "label_b76", "label_b56", "label_b36", "label_b26", "label_b66", "label_b77", "label_b07" })
                    Assert.Equal(Constants.COLOR_BLUE, s.Get<Label>(label).ForeColor);
            });
        }

        [Fact]
        public void DriveAndSenseTrimsAreComputedFromTheirFields()
        {
            Developer.Write(s, 19, (1 << 15) | (3 << 4) | 2);
            Developer.Write(s, 18, (3L << 29) | (120 << 13) | 100);
            Developer.Write(s, 11, 2150);
            Developer.Write(s, 17, (50 << 13) | 80);
            Developer.Write(s, 23, 2048);
            Ui.Run(() =>
            {
                s.Click("button_ReadDrive");
                Assert.Equal("C2V Gain : 24.44 V/pF ", s.Label("label_DriveC2VGain"));
                Assert.Equal("ADC Offset : -30 fF", s.Label("label_DriveADCOffset"));
                Assert.Equal("ADC Gain : 105 %", s.Label("label_DriveADCGain"));
                s.Click("button_ReadSense");
                Assert.Equal("C2V Gain : 16.3 V/pF ", s.Label("label_SenseC2VGain"));
                Assert.Equal("ADC Offset : 45 fF", s.Label("label_SenseADCOffset"));
                Assert.Equal("ADC Gain : 100 %", s.Label("label_SenseADCGain"));
            });
        }
    }

    public class SaraDeveloperTests : IClassFixture<Sara>
    {
        private readonly Session s;

        public SaraDeveloperTests(Sara board)
        {
            s = board.S;
            Developer.Open(s);
        }

        [Fact]
        public void DemodPhaseUsesTheTopBitsOfRegister25()
        {
            long before = Developer.Read(s, 25);
            Ui.Run(() =>
            {
                s.Get<TextBox>("TextBox_Demodphase").Text = "49";
                s.Click("Button_PhaseWrite");
                s.Get<TextBox>("TextBox_Demodphase").Text = "";
                s.Click("Button_PhaseRead");
                Assert.Equal("49", s.Label("TextBox_Demodphase"));
            });
            Assert.Equal((before & 0x03FFFFFF) | (49L << 26), Developer.Read(s, 25));
        }

        [Fact]
        public void TrimmingFileLoadsAndWritesEveryRegister()
        {
            string file = Path.Combine(Path.GetTempPath(), "trim-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Register\tValue\r\n" + string.Concat(Enumerable.Range(0, 61).Select(r => r + "\t" + (r == 3 ? 0 : 1000 + r) + "\r\n")));

            IAsyncResult posted = Ui.Post(() => s.Click("Button_WriteDirectory"));
            Ui.Until(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "DialogForm" && f.Visible), 20, "the file dialog");
            Ui.Run(() =>
            {
                OpenFileDialog dialog = s.Get<OpenFileDialog>("OpenFileDialog_Write");
                Priv.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Priv.Get<Button>(dialog, "openSaveButton").PerformClick();
            });
            Assert.StartsWith("Register\tValue", Ui.Answer("MessageBoxForm", "OK"));
            Ui.Wait(posted);
            Ui.Run(() =>
            {
                Assert.Equal(file, s.Label("TextBox_Write"));
                Assert.True(s.Get<Button>("Button_Write").Enabled);
                // The old generation's first pass sends the file's values.
                string[] original = s.Get<string[]>("SystemRegisterOriginalSARA");
                Assert.Equal(Enumerable.Range(0, 61).Select(r => r == 3 ? "-1" : (1000 + r).ToString()), original.Skip(1).Take(61));
                s.Click("Button_Write");
                s.Click("Button_SR_ReadAll");
                string[] lines = s.Label("TextBox_All_SR").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(Enumerable.Range(0, 61).Select(r => r + "\t" + (r == 3 ? 0 : 1000 + r)), lines);
            });
        }
    }
}
