/*
 * Tests the Reading page: timed, averaged and raw readings on a SINA board, and record files on a
 * SARA board. The constructor opens the reading page before each fact, and Rates reads the chart's
 * rate series. Settings changed by a fact, such as averaging or raw output, are restored in
 * finally blocks, because all facts in a class share the same board. The record fact also makes
 * the board stop answering in the middle of a run, and it checks that the record file is still
 * closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class ReadingTests : IClassFixture<Sina>
    {
        private readonly Session s;

        public ReadingTests(Sina board)
        {
            s = board.S;
            Ui.Run(() => s.Click("main_button1"));
        }

        private double[] Rates()
        {
            return Ui.Run(() => s.Values("chart_ReadingOutput", "Rate"));
        }

        [Fact]
        public void TimedReadingChartsCompensatedOutputAndShowsSelfTest()
        {
            Ui.Run(() => s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 2);
            s.Click("btn_ReadingOutput");
            // The self-test flag is awaited during the run, before the end of the reading is
            // awaited.
            Ui.Until(() => s.Label("lbl_ReadingSt") == "Self Test :\r\nYes", 10, "the self-test flag");
            // The button's text returns to START once the timed reading has finished.
            Ui.Until(() => s.Label("btn_ReadingOutput") == "START", 10, "the reading to end");
            double[] rates = Rates();
            // A 2 s reading is expected to chart between 50 and 110 points.
            Assert.InRange(rates.Length, 50, 110);
            // The mean should sit near the 0.25 °/s input.
            Assert.InRange(rates.Average(), 0.2, 0.3);
            Ui.Run(() =>
            {
                Assert.Equal("100 %", s.Label("lbl_ProgressReading"));
                Assert.Equal("Rate Output (°/s) :", s.Label("lbl_ReadingOutput"));
                double temperature = s.Values("chart_ReadingTemp", "Temp").Last();
                // The temperature must lie within 1 to 16383, the range of a 14-bit word.
                Assert.InRange(temperature, 1, 16383);
            });
        }

        [Fact]
        public void AveragedReadingGivesOnePointPerSecond()
        {
            Ui.Run(() =>
            {
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 2;
                s.Get<CheckBox>("cb_ReadingAverage").Checked = true;
            });
            try
            {
                s.Acquire("btn_ReadingOutput");
                double[] rates = Rates();
                // With averaging on, 2 s gives one point per second: 1 or 2 points.
                Assert.InRange(rates.Length, 1, 2);
                // Averaging narrows the spread, so each point must lie within ±0.01 of 0.25.
                Assert.All(rates, r => Assert.InRange(r, 0.24, 0.26));
            }
            finally
            {
                Ui.Run(() => s.Get<CheckBox>("cb_ReadingAverage").Checked = false);
            }
        }

        [Fact]
        public void RawOutputReadsInLsb()
        {
            Ui.Run(() =>
            {
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
                s.Click("main_button2");
                // The output mode is switched to raw on the register page, and the button's label
                // confirms it.
                s.Click("Button_RAWCOMP_TempOut_SINA");
                Assert.Equal("Raw", s.Label("Button_RAWCOMP_TempOut_SINA"));
                s.Click("main_button1");
            });
            try
            {
                s.Acquire("btn_ReadingOutput");
                Ui.Run(() => Assert.Equal("Rate Output (LSB) :", s.Label("lbl_ReadingOutput")));
                // 0.25 °/s plus the raw bias, times SF 10000.
                Assert.InRange(Rates().Average(), 5000, 12000);
            }
            finally
            {
                // The same button is clicked again to restore compensated output for the other
                // facts on this board.
                Ui.Run(() => { s.Click("main_button2"); s.Click("Button_RAWCOMP_TempOut_SINA"); s.Click("main_button1"); });
            }
        }
    }

    public class RecordTests : IClassFixture<Sara>
    {
        private readonly Session s;

        public RecordTests(Sara board)
        {
            s = board.S;
        }

        [Fact]
        public void RecordFileHoldsEveryFrameAndRecordNeedsAFolder()
        {
            // A fresh GUID-named folder keeps this run's file apart from any earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "evaltool-record-" + Guid.NewGuid().ToString("N"));
            Ui.Run(() =>
            {
                s.Click("main_button1");
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
                s.Get<CheckBox>("cb_ReadingRecord").Checked = true;
                // The default file name is today's date followed by the board's UID.
                Assert.Equal(DateTime.Today.ToString("yyyyMMdd") + "_UID0123", s.Label("tb_ReadingFileName"));
            });
            // No folder: refused before anything starts.
            Assert.Equal("Error : Problem with Record Directory or File Name", s.ClickAnswering("btn_ReadingOutput", "OK"));
            Ui.Run(() => Assert.False(s.Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy));

            Ui.Run(() => s.Get<TextBox>("tb_ReadingDirectory").Text = folder);
            s.Acquire("btn_ReadingOutput");
            string[] lines = File.ReadAllLines(Path.Combine(folder, DateTime.Today.ToString("yyyyMMdd") + "_UID0123.csv"));
            Assert.Equal("Angular Rate [°/s];Temperature [LSB];Self-Test", lines[0]);
            // One second of recording gives 500 to 1100 lines, header included.
            Assert.InRange(lines.Length, 500, 1100);
            // A middle row is checked, away from the first and last frames.
            string[] row = lines[lines.Length / 2].Split(';');
            Assert.InRange(double.Parse(row[0]), 0.1, 0.4);
            // SARA temperature: a 14-bit word after the host's shift.
            Assert.InRange(double.Parse(row[1]), 1, 16383);
            Assert.Equal("1", row[2]);

            // A run that the board stops answering ends in an error, and its record file is
            // still closed with what it holds.
            System.IO.Ports.SerialPort port = s.Get<System.IO.Ports.SerialPort>("SerialPort_Arduino");
            Ui.Run(() => s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 30);
            // The dialog raised before this 30 s run is answered Yes.
            s.ClickAnswering("btn_ReadingOutput", "Yes");
            // Writing "1" toggles the board's stream off mid-run, so frames stop and the run fails
            // well before its 30 s end.
            Ui.Run(() => port.WriteLine("1"));
            Ui.Until(() => !s.Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy, 15, "the reading to fail");
            Ui.Run(() =>
            {
                // StreamWriter.BaseStream is null once the writer has been closed.
                Assert.Null(s.Get<StreamWriter>("sw").BaseStream);
                // The run's closing "1" started the board's stream again: stop it.
                port.WriteLine("1");
                System.Threading.Thread.Sleep(200);
                // After a short wait, the frames from the restarted-then-stopped stream are
                // discarded, so later facts start with an empty input buffer.
                port.DiscardInBuffer();
            });
        }
    }
}
