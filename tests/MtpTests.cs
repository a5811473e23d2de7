/*
 * Exercises MTP programming on the SINA and SARA boards: values are copied from the register tab
 * into the MTP tab, programmed behind confirmation dialogs, read back, and the remaining slots are
 * counted. Each class shares one board fixture across its facts, as IClassFixture does in xUnit,
 * so slot usage, the HEX/DEC mode and the serial port state carry from one fact to the next. The
 * closed-port fact therefore reopens the port in a finally block. Comp names the SINA compensation
 * coefficients in a fixed order and builds the box names on both tabs, "TextBox_" plus the name on
 * the register tab and "TextBox_MTP_" plus the name on the MTP tab.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class SinaMtpTests : IClassFixture<Sina>
    {
        /// <summary>
        /// The order matters: the DEC/HEX check fills these boxes with 10, 11 and so on in this
        /// order, and it expects A to 14 back in the same order.
        /// </summary>
        internal static readonly string[] Comp = { "V0", "S0", "VTEMP0", "ANULL", "ASCALE", "BNULL", "BSCALE", "CNULL", "CSCALE", "DNULL", "DSCALE" };
        private readonly Session s;

        public SinaMtpTests(Sina board)
        {
            s = board.S;
        }

        private string[] Mtp()
        {
            // The MTP-tab boxes are read in Comp order, so the result can be compared element by
            // element with the register-tab boxes.
            return Ui.Run(() => Comp.Select(c => s.Label("TextBox_MTP_" + c)).ToArray());
        }

        [Fact]
        public void CopyProgramAndSlotsFollowEachProgramming()
        {
            Ui.Run(() =>
            {
                s.Click("main_button2");
                s.Click("Button_ReadTempComp_SINA");
                s.Get<TextBox>("TextBox_Gain_SINA").Text = "300";
                s.Get<TextBox>("TextBox_Offset_SINA").Text = "10";
                // The calibration boxes shown in hex are copied as decimal.
                s.Click("Button_DECHEX_TempCal_SINA");
                s.Click("main_button3");
                // The slot check runs before the copy. A fresh SINA board shows 5 free slots, and
                // its iteration shows five zero bits.
                s.Click("Button_MTPSLOTNB_SINA");
                Assert.Equal("5 Programmations available !", s.Label("Label_SlotsStatusA_SINA"));
                Assert.Equal("Programming Iteration : 0 - 00000", s.Label("Label_SlotsStatusB_SINA"));
                s.Click("Button_CoeffTab2_SINA");
                Assert.Equal("Done !", s.Label("Label_TransferTab2to3_SINA"));
                Assert.Equal("300", s.Label("TextBox_MTP_Gain_SINA"));
                Assert.Equal("10", s.Label("TextBox_MTP_Offset_SINA"));
                // ASCALE is overwritten after the copy, so the later read-back proves that the MTP
                // boxes were programmed rather than the values first read.
                s.Get<TextBox>("TextBox_MTP_ASCALE").Text = "777";
            });
            // The calibration boxes are switched back out of hex, so the later read-back of gain
            // and offset compares as decimal "300" and "10".
            Ui.Run(() => { s.Click("main_button2"); s.Click("Button_DECHEX_TempCal_SINA"); s.Click("main_button3"); });
            // This snapshot includes the 777 and is the expected read-back after programming.
            string[] programmed = Mtp();

            // Cancel programs nothing.
            s.ClickAnswering("Button_Prog_Compensation_MTP_SINA", "Cancel");
            // Only this second click, answered OK, programs; the text it returns is checked to
            // begin with the warning.
            Assert.StartsWith("Warning : You're going to program the MTP", s.ClickAnswering("Button_Prog_Compensation_MTP_SINA", "OK"));
            Ui.Run(() =>
            {
                Assert.Equal("Temperature Compensation Coefficients Programmed !\r\nMTP Slots status updated !", s.Label("Label_CompCoefficientsProgrammed_SINA"));
                s.Click("Button_MTPSLOTNB_SINA");
                Assert.Equal("4 Programmations available !", s.Label("Label_SlotsStatusA_SINA"));
                // One programming takes one slot: 4 are left, the iteration is 1, and the lowest
                // of the five bits is set.
                Assert.Equal("Programming Iteration : 1 - 00001", s.Label("Label_SlotsStatusB_SINA"));
                s.Click("main_button2");
                s.Click("Button_ReadTempComp_SINA");
                // The register tab's compensation boxes, after a fresh read, must equal the MTP
                // values that were programmed, 777 included.
                Assert.Equal(programmed, Comp.Select(c => s.Label("TextBox_" + c)).ToArray());
                s.Click("main_button3");
            });

            // Calibration programming is checked on its own; its gain and offset are read back on
            // the register tab.
            s.ClickAnswering("Button_Prog_Calibration_MTP_SINA", "OK");
            Ui.Run(() =>
            {
                Assert.Equal("Temperature Sensor Calibration Coefficients Programmed !", s.Label("Label_CalibCoefficientsProgrammed_SINA"));
                s.Click("main_button2");
                s.Click("Button_ReadTempCal_SINA");
                Assert.Equal("300", s.Label("TextBox_Gain_SINA"));
                Assert.Equal("10", s.Label("TextBox_Offset_SINA"));
                s.Click("main_button3");
            });

            // Each further programming takes a slot, down to none.
            string[] left = { "3 Programmations available !", "2 Programmations available !", "1 Programmations available !", "No programmation available" };
            // Four more compensation programmings take slots 2 to 5, and the status text is
            // checked after each one.
            foreach (string status in left)
            {
                s.ClickAnswering("Button_Prog_Compensation_MTP_SINA", "OK");
                Ui.Run(() => s.Click("Button_MTPSLOTNB_SINA"));
                Ui.Run(() => Assert.Equal(status, s.Label("Label_SlotsStatusA_SINA")));
            }
            Ui.Run(() =>
            {
                // After five programmings all five bits are set: binary 11111 is 31.
                Assert.Equal("Programming Iteration : 31 - 11111", s.Label("Label_SlotsStatusB_SINA"));
                // With no slot left, the programming group is disabled.
                Assert.False(s.Get<GroupBox>("GroupBox_MTP3").Enabled);
            });
        }

    }

    public class SinaMtpCheckTests : IClassFixture<Sina>
    {
        private static readonly string[] Comp = SinaMtpTests.Comp;
        private readonly Session s;

        public SinaMtpCheckTests(Sina board)
        {
            s = board.S;
        }

        [Fact]
        public void DecHexConvertsAllBoxesAndOutOfRangeValuesAreRefused()
        {
            Ui.Run(() =>
            {
                s.Click("main_button3");
                // The programming group opens once the slots were checked.
                s.Click("Button_MTPSLOTNB_SINA");
                // Box i gets i + 10, so the eleven boxes hold 10 to 20, which in hex is A to 14.
                for (int i = 0; i < Comp.Length; i++) s.Get<TextBox>("TextBox_MTP_" + Comp[i]).Text = (i + 10).ToString();
                // An empty box converts to "0", which is checked after the switch.
                s.Get<TextBox>("TextBox_MTP_Gain_SINA").Text = "";
                s.Click("Button_DECHEX_MTP_SINA");
                // After one click the button offers DEC, because the boxes now hold hex.
                Assert.Equal("DEC", s.Label("Button_DECHEX_MTP_SINA"));
                Assert.Equal(new[] { "A", "B", "C", "D", "E", "F", "10", "11", "12", "13", "14" }, Comp.Select(c => s.Label("TextBox_MTP_" + c)));
                Assert.Equal("0", s.Label("TextBox_MTP_Gain_SINA"));
                // A second click converts back, so "A" in V0 becomes "10" again.
                s.Click("Button_DECHEX_MTP_SINA");
                Assert.Equal("10", s.Label("TextBox_MTP_V0"));
                // 2097152 is 2^21, one above the BSCALE limit of 2097151, and 16384 is 2^14, one
                // above the gain limit of 16383.
                s.Get<TextBox>("TextBox_MTP_BSCALE").Text = "2097152";
                s.Get<TextBox>("TextBox_MTP_Gain_SINA").Text = "16384";
            });
            // Two OK answers are given, to the confirmation and to the error that follows; the
            // error text is what is expected back.
            Assert.Equal("Error : BSCALE value should be comprised between 0 (0) and 2097151 (1FFFFF) ", s.ClickAnswering("Button_Prog_Compensation_MTP_SINA", "OK", "OK"));
            Assert.Equal("Error : Gain value should be comprised between 0 (0) and 16383 (3FFF) ", s.ClickAnswering("Button_Prog_Calibration_MTP_SINA", "OK", "OK"));

            // A later box that does not convert leaves every box, and the base, as they were.
            Ui.Run(() => s.Get<TextBox>("TextBox_MTP_Offset_SINA").Text = "1x");
            // "1x" does not parse, so the conversion is refused with a message, which is answered
            // OK.
            s.ClickAnswering("Button_DECHEX_MTP_SINA", "OK");
            Ui.Run(() =>
            {
                // V0 is still decimal and the button still offers HEX, so neither the boxes nor
                // the mode changed.
                Assert.Equal("10", s.Label("TextBox_MTP_V0"));
                Assert.Equal("HEX", s.Label("Button_DECHEX_MTP_SINA"));
            });
        }
    }

    public class SaraMtpTests : IClassFixture<Sara>
    {
        private readonly Session s;

        public SaraMtpTests(Sara board)
        {
            s = board.S;
        }

        [Fact]
        public void CopyFromHexRegistersProgramAndTakeASlot()
        {
            Ui.Run(() =>
            {
                s.Click("main_button2");
                string[] values = { "65535", "2", "3", "4", "5", "6", "7" };
                string[] boxes = { "SF2", "B2", "B1", "B0", "SF1", "SF0", "TMID" };
                for (int i = 0; i < boxes.Length; i++) s.Get<TextBox>("TextBox_" + boxes[i]).Text = values[i];
                s.Get<TextBox>("TextBox_Gain").Text = "4000";
                s.Get<TextBox>("TextBox_Offset").Text = "20";
                // As on SINA, the register boxes are switched to hex before the copy, and the MTP
                // boxes are expected to receive the decimal strings.
                s.Click("Button_DECHEX_TempComp");
                s.Click("main_button3");
                s.Click("Button_MTPSLOTNB");
                // A SARA board has 8 slots, and its iteration is shown with eight bits.
                Assert.Equal("8 Programmations available !", s.Label("Label_SlotsStatusA"));
                Assert.Equal("Programming Iteration : 0 - 00000000", s.Label("Label_SlotsStatusB"));
                s.Click("Button_CoeffTab2");
                Assert.Equal(values, boxes.Select(b => s.Label("TextBox_MTP_" + b)));
                Assert.Equal("4000", s.Label("TextBox_MTP_Gain"));
            });
            s.ClickAnswering("Button_Prog_Compensation_MTP", "OK");
            s.ClickAnswering("Button_Prog_Calibration_MTP", "OK");
            Ui.Run(() =>
            {
                Assert.Equal("Temperature Compensation Coefficients Programmed !\r\nMTP Slots status updated !", s.Label("Label_CompCoefficientsProgrammed"));
                Assert.Equal("Temperature Sensor Calibration Coefficients Programmed !", s.Label("Label_CalibCoefficientsProgrammed"));
                s.Click("Button_MTPSLOTNB");
                Assert.Equal("7 Programmations available !", s.Label("Label_SlotsStatusA"));
                // Compensation and calibration were both programmed, yet only one slot is taken.
                Assert.Equal("Programming Iteration : 1 - 00000001", s.Label("Label_SlotsStatusB"));
                s.Click("main_button2");
                // The compensation boxes are switched back out of hex before the read-back, so SF2
                // compares as "65535".
                s.Click("Button_DECHEX_TempComp");
                s.Click("Button_ReadTempComp");
                Assert.Equal("65535", s.Label("TextBox_SF2"));
                Assert.Equal("7", s.Label("TextBox_TMID"));
                s.Click("Button_ReadTempCal");
                Assert.Equal("4000", s.Label("TextBox_Gain"));
                s.Click("main_button3");
                // "1x" cannot be converted, so the MTP-tab switch below must leave the boxes
                // untouched.
                s.Get<TextBox>("TextBox_MTP_Offset").Text = "1x";
            });
            // A later box that does not convert leaves every box as it was.
            s.ClickAnswering("Button_DECHEX_MTP", "OK");
            Ui.Run(() => Assert.Equal("65535", s.Label("TextBox_MTP_SF2")));
        }

        [Fact]
        public void ClosedPortProgramsNothing()
        {
            // The board's serial port object is fetched from the form so the test can close it and
            // reopen it.
            System.IO.Ports.SerialPort port = s.Get<System.IO.Ports.SerialPort>("SerialPort_Arduino");
            Ui.Run(() =>
            {
                s.Click("main_button3");
                s.Click("Button_MTPSLOTNB");
                foreach (string box in new[] { "SF2", "B2", "B1", "B0", "SF1", "SF0", "TMID" }) s.Get<TextBox>("TextBox_MTP_" + box).Text = "1";
                // The label is emptied first, so any success text written during the attempt would
                // show.
                s.Get<Label>("Label_CompCoefficientsProgrammed").Text = "";
                port.Close();
            });
            try
            {
                // The confirmation and the error raised by the closed port are both answered OK.
                s.ClickAnswering("Button_Prog_Compensation_MTP", "OK", "OK");
                Ui.Run(() => Assert.Equal("", s.Label("Label_CompCoefficientsProgrammed")));
            }
            finally
            {
                // The port is reopened even if the assertion fails, because later facts share this
                // Sara fixture.
                Ui.Run(() => port.Open());
            }
        }
    }
}
