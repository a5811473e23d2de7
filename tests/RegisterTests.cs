/*
 * Exercises the register panels of the two fixture boards: compensation coefficients and
 * temperature calibration are written, the boxes are cleared, and a read must bring the same
 * values back. The decimal/hex buttons convert the box texts both ways, and out-of-range or
 * malformed entries must raise a message and leave the board unchanged. Each class takes its
 * fixture's shared Session and clicks main_button2 in its constructor, so every test starts from
 * that panel. Tests that switch output modes or run an acquisition restore the switches in a
 * finally block, because later tests use the same window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class SinaRegisterTests : IClassFixture<Sina>
    {
        /// <summary>
        /// Box order matches the written, hex and limit arrays in the tests below, index for index.
        /// </summary>
        private static readonly string[] Comp = { "TextBox_V0", "TextBox_S0", "TextBox_VTEMP0", "TextBox_ANULL", "TextBox_ASCALE", "TextBox_BNULL", "TextBox_BSCALE", "TextBox_CNULL", "TextBox_CSCALE", "TextBox_DNULL", "TextBox_DSCALE" };
        private readonly Session s;

        public SinaRegisterTests(Sina board)
        {
            s = board.S;
            Ui.Run(() => s.Click("main_button2"));
        }

        private string[] Texts(string[] boxes)
        {
            // Has no Ui.Run of its own; it is only called from code already inside Ui.Run.
            return boxes.Select(b => s.Label(b)).ToArray();
        }

        private void Fill(string[] boxes, params string[] values)
        {
            for (int i = 0; i < boxes.Length; i++) s.Get<TextBox>(boxes[i]).Text = values[i];
        }

        [Fact]
        public void CompensationCoefficientsWriteReadBackAndConvertDecHex()
        {
            Ui.Run(() =>
            {
                s.Click("Button_ReadTempComp_SINA");
                // The first read must give a positive decimal number in every box; an empty or
                // non-numeric text makes long.Parse throw.
                Assert.All(Texts(Comp), t => Assert.True(long.Parse(t) > 0, t));

                // The eighth box is left empty, so the read-back expects "0" for it.
                string[] written = { "16777215", "2147483647", "1048575", "1073741823", "5", "0", "2097151", "", "1048575", "524287", "524287" };
                Fill(Comp, written);
                s.Click("Button_WriteTempComp_SINA");
                Assert.Equal("Coefficients written !", s.Label("flatAlertBox_Main"));
                // Clears every box before reading, so the comparison cannot pass on text left over
                // from the write.
                Fill(Comp, Enumerable.Repeat("", Comp.Length).ToArray());
                s.Click("Button_ReadTempComp_SINA");
                Assert.Equal(written.Select(w => w == "" ? "0" : w), Texts(Comp));

                // DEC to HEX and back.
                s.Click("Button_DECHEX_TempComp_SINA");
                Assert.Equal("DEC", s.Label("Button_DECHEX_TempComp_SINA"));
                // Each value is the hex of the decimal above, e.g. 16777215 is FFFFFF and
                // 2147483647 is 7FFFFFFF.
                Assert.Equal(new[] { "FFFFFF", "7FFFFFFF", "FFFFF", "3FFFFFFF", "5", "0", "1FFFFF", "0", "FFFFF", "7FFFF", "7FFFF" }, Texts(Comp));
                // In HEX the boxes are written and read in hex.
                s.Get<TextBox>("TextBox_ASCALE").Text = "1A";
                s.Click("Button_WriteTempComp_SINA");
                // While the button shows "DEC" the panel is in hex mode, so "1A" is written as
                // hex.
                s.Get<TextBox>("TextBox_ASCALE").Text = "";
                s.Click("Button_ReadTempComp_SINA");
                Assert.Equal("1A", s.Label("TextBox_ASCALE"));
                s.Click("Button_DECHEX_TempComp_SINA");
                Assert.Equal("HEX", s.Label("Button_DECHEX_TempComp_SINA"));
                // Back in decimal, hex 1A reads as 26, and the other boxes return to their decimal
                // values.
                Assert.Equal("26", s.Label("TextBox_ASCALE"));
                Assert.Equal("16777215", s.Label("TextBox_V0"));
            });
        }

        [Fact]
        public void OutOfRangeCoefficientsAreRefusedAndNothingIsWritten()
        {
            Ui.Run(() =>
            {
                s.Click("Button_ReadTempComp_SINA");
                string[] before = Texts(Comp);
                string[] fields = { "V0", "S0", "VTEMP0", "ANULL", "ASCALE", "BNULL", "BSCALE", "CNULL", "CSCALE", "DNULL", "DSCALE" };
                // Upper limit of each field in Comp order; the lower limit is 0 in every case.
                long[] limits = { 16777215, 2147483647, 1048575, 1073741823, 1073741823, 1048575, 2097151, 1048575, 1048575, 524287, 524287 };
                for (int i = 0; i < Comp.Length; i++)
                {
                    // Restores the valid values before each round, so exactly one box is out of
                    // range at a time.
                    Fill(Comp, before);
                    s.Get<TextBox>(Comp[i]).Text = (limits[i] + 1).ToString();
                    s.Click("Button_WriteTempComp_SINA");
                    // For V0 the expected message is "V0 value : 0 (0) to 16777215 (FFFFFF)", the
                    // decimal limit followed by its hex.
                    Assert.Equal(fields[i] + " value : 0 (0) to " + limits[i] + " (" + limits[i].ToString("X") + ")", s.Label("flatAlertBox_Main"));
                }
                Fill(Comp, before);
                // A non-numeric text is refused with a message that contains "format".
                s.Get<TextBox>("TextBox_V0").Text = "12x";
                s.Click("Button_WriteTempComp_SINA");
                Assert.Contains("format", s.Label("flatAlertBox_Main"));
                s.Click("Button_ReadTempComp_SINA");
                // After eleven refused writes and one malformed one, the board still holds the
                // values read first.
                Assert.Equal(before, Texts(Comp));
            });
        }

        [Fact]
        public void CalibrationWritesReadsBackAndChecksItsRange()
        {
            Ui.Run(() =>
            {
                Fill(new[] { "TextBox_Gain_SINA", "TextBox_Offset_SINA" }, "16383", "0");
                s.Click("Button_WriteTempCal_SINA");
                Fill(new[] { "TextBox_Gain_SINA", "TextBox_Offset_SINA" }, "", "");
                s.Click("Button_ReadTempCal_SINA");
                // 16383 is the largest gain accepted; the read-back shows the write went through.
                Assert.Equal(new[] { "16383", "0" }, Texts(new[] { "TextBox_Gain_SINA", "TextBox_Offset_SINA" }));

                s.Click("Button_DECHEX_TempCal_SINA");
                Assert.Equal("3FFF", s.Label("TextBox_Gain_SINA"));
                // The panel is now in hex mode, so "4000" means 0x4000 = 16384, one above the
                // 16383 (3FFF) limit.
                s.Get<TextBox>("TextBox_Offset_SINA").Text = "4000";
                s.Click("Button_WriteTempCal_SINA");
                Assert.Equal("Offset value : 0 (0) to 16383 (3FFF)", s.Label("flatAlertBox_Main"));
                s.Click("Button_DECHEX_TempCal_SINA");
                // The refused text is still converted on the toggle back to decimal, giving 16384.
                Assert.Equal("16384", s.Label("TextBox_Offset_SINA"));
                s.Get<TextBox>("TextBox_Offset_SINA").Text = "7";
                s.Get<TextBox>("TextBox_Gain_SINA").Text = "16384";
                // Gain 16384 is refused; offset 7 in the same write is not stored either.
                s.Click("Button_WriteTempCal_SINA");
                Assert.Equal("Gain value : 0 (0) to 16383 (3FFF)", s.Label("flatAlertBox_Main"));
                s.Click("Button_ReadTempCal_SINA");
                // The read still gives 16383 and 0, so neither refused write reached the board.
                Assert.Equal(new[] { "16383", "0" }, Texts(new[] { "TextBox_Gain_SINA", "TextBox_Offset_SINA" }));
            });
        }

        [Fact]
        public void OutputAndTemperatureSwitchesChangeWhatTheReadingShows()
        {
            Ui.Run(() =>
            {
                // One click turns the temperature output from raw to calibrated.
                s.Click("Button_RAWCAL_TempOut_SINA");
                Assert.Equal("Calibrated", s.Label("Button_RAWCAL_TempOut_SINA"));
                s.Click("main_button1");
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
            });
            try
            {
                // An acquisition of about one second, set on the reading panel just above.
                s.Acquire("btn_ReadingOutput");
                Ui.Run(() =>
                {
                    Assert.Equal("Temperature Output (°C) :", s.Label("lbl_ReadingTemp"));
                    // A calibrated temperature is expected in degrees Celsius, so the last point
                    // must lie between 20 and 30.
                    Assert.InRange(s.Values("chart_ReadingTemp", "Temp").Last(), 20, 30);
                });
            }
            finally
            {
                // Returns to the register panel and clicks the switch again, which brings it back
                // to Raw even if an assertion failed.
                Ui.Run(() => { s.Click("main_button2"); s.Click("Button_RAWCAL_TempOut_SINA"); });
            }
            Ui.Run(() =>
            {
                Assert.Equal("Raw", s.Label("Button_RAWCAL_TempOut_SINA"));
                Assert.Equal("Compensated", s.Label("Button_RAWCOMP_TempOut_SINA"));
                // Two clicks on the output switch change the label both ways and leave it on
                // compensated output.
                s.Click("Button_RAWCOMP_TempOut_SINA");
                Assert.Equal("Raw data on the output", s.Label("Label_RAWCOMP_TempOut_SINA"));
                s.Click("Button_RAWCOMP_TempOut_SINA");
                Assert.Equal("Temperature compensated data on the output", s.Label("Label_RAWCOMP_TempOut_SINA"));
            });
        }
    }

    public class SaraRegisterTests : IClassFixture<Sara>
    {
        private static readonly string[] Comp = { "TextBox_SF2", "TextBox_B2", "TextBox_B1", "TextBox_B0", "TextBox_SF1", "TextBox_SF0", "TextBox_TMID" };
        private readonly Session s;

        public SaraRegisterTests(Sara board)
        {
            s = board.S;
            Ui.Run(() => s.Click("main_button2"));
        }

        private string[] Texts(string[] boxes)
        {
            // Wraps its own Ui.Run, unlike the other class's Texts, because the tests below call
            // it outside Ui.Run.
            return Ui.Run(() => boxes.Select(b => s.Label(b)).ToArray());
        }

        [Fact]
        public void CompensationWritesReadsBackAndRefusesOutOfRange()
        {
            string[] written = { "65535", "0", "1073741823", "12", "1", "1073741823", "1048575" };
            Ui.Run(() =>
            {
                for (int i = 0; i < Comp.Length; i++) s.Get<TextBox>(Comp[i]).Text = written[i];
                s.Click("Button_WriteTempComp");
                foreach (string box in Comp) s.Get<TextBox>(box).Text = "";
                s.Click("Button_ReadTempComp");
            });
            Assert.Equal(written, Texts(Comp));

            Ui.Run(() => s.Click("Button_DECHEX_TempComp"));
            // Hex of the written values, e.g. 65535 is FFFF and 1048575 is FFFFF.
            Assert.Equal(new[] { "FFFF", "0", "3FFFFFFF", "C", "1", "3FFFFFFF", "FFFFF" }, Texts(Comp));
            // In hex mode, 40000000 is 0x40000000 = 1073741824, one above the B1 limit.
            Ui.Run(() => s.Get<TextBox>("TextBox_B1").Text = "40000000");
            // This board reports the refusal in a message box; ClickAnswering answers it with OK
            // and returns its text.
            Assert.Equal("Error : B1 value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", s.ClickAnswering("Button_WriteTempComp", "OK"));
            Ui.Run(() => { s.Click("Button_ReadTempComp"); s.Click("Button_DECHEX_TempComp"); });
            // A read followed by a toggle back to decimal gives the first values again, so the
            // refused write stored nothing.
            Assert.Equal(written, Texts(Comp));
        }

        [Fact]
        public void CalibrationWritesReadsBackAndRefusesOutOfRange()
        {
            Ui.Run(() =>
            {
                s.Get<TextBox>("TextBox_Gain").Text = "4095";
                s.Get<TextBox>("TextBox_Offset").Text = "1";
                s.Click("Button_WriteTempCal");
                s.Get<TextBox>("TextBox_Gain").Text = "4096";
            });
            // 4096 is one above the 4095 (FFF) gain limit.
            Assert.Equal("Error : Gain value should be comprised between 0 (0) and 4095 (FFF) ", s.ClickAnswering("Button_WriteTempCal", "OK"));
            Ui.Run(() => s.Click("Button_ReadTempCal"));
            // The read gives the first write's values, so the refused write did not change the
            // gain.
            Assert.Equal(new[] { "4095", "1" }, Texts(new[] { "TextBox_Gain", "TextBox_Offset" }));
        }

        [Fact]
        public void OutputSwitchSelectsRawAndTemperatureSwitchCalibrates()
        {
            Ui.Run(() =>
            {
                s.Click("Button_RAWCOMP_TempOut");
                Assert.Equal("Gyro raw data on the output", s.Label("Label_RAWCOMP_TempOut"));
                s.Click("Button_RAWCAL_TempOut");
                Assert.Equal("Calibrated temperature data on the output", s.Label("Label_RAWCAL_TempOut"));
                s.Click("main_button1");
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
            });
            try
            {
                s.Acquire("btn_ReadingOutput");
                Ui.Run(() =>
                {
                    Assert.Equal("Rate Output (LSB) :", s.Label("lbl_ReadingOutput"));
                    // With raw output selected, the mean rate must fall between 5000 and 12000
                    // LSB.
                    Assert.InRange(s.Values("chart_ReadingOutput", "Rate").Average(), 5000, 12000);
                    Assert.InRange(s.Values("chart_ReadingTemp", "Temp").Last(), 20, 30);
                });
            }
            finally
            {
                // Clicks each switch once more to undo the two clicks made at the start.
                Ui.Run(() => { s.Click("main_button2"); s.Click("Button_RAWCOMP_TempOut"); s.Click("Button_RAWCAL_TempOut"); });
            }
            Ui.Run(() => Assert.Equal("Compensated", s.Label("Button_RAWCOMP_TempOut")));
        }
    }
}
