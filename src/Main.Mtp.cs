/*
 * Drives the MTP panels of the main form over SerialPort_Arduino. It reads the sensor's used-slot
 * mask, and it writes temperature compensation and calibration coefficients to the sensor. Every
 * exchange writes a command as one line and then sleeps Constants.TRANSFERT_USB after each line;
 * only the slot queries read a reply, which is a single integer line. The coefficient boxes are
 * parsed in decimal or hex according to DecHex_Comp_MTP_SARA. Button_DECHEX_MTP_Click flips that
 * flag while it converts the nine boxes, so both programming handlers must read the boxes with
 * that same flag. The SINA handlers copy coefficients from other tabs into the MTP boxes and read
 * a five-slot mask instead of an eight-slot one.
 */
using Evaluation_Tool.Sources_Files.Class;
using System;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {

        #region "GroupBox_MTP_SARA"

        /// <summary>
        /// Asks the device for its used-slot mask and shows it as a number plus eight bits, then
        /// reports how many programmings remain. The call blocks the UI thread for the sleep and
        /// for ReadLine.
        /// </summary>
        private void Button_MTPSLOTNB_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // MTPIteration keeps the raw reply for the labels, and slot_nb is a copy of it used
            // only for the bit tests.
            long MTPIteration = 0;
            string slotfreestatus = "";
            long slot_nb = 0;

            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorMTPSlotsNumber);
                // The pause gives the device time to answer before ReadLine. ReadLine then blocks
                // until a newline arrives or the port's read timeout expires.
                Thread.Sleep(Constants.TRANSFERT_USB);
                // If the write, the read or the parse throws, the message is shown and the labels
                // and GroupBox_MTP3 stay as they were.
                MTPIteration = Convert.ToInt64(SerialPort_Arduino.ReadLine());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            slot_nb = MTPIteration;

            // Walks bits 7 down to 0, so the string reads most significant bit first: a reply of 7
            // gives "00000111". Bits above 7 are not shown.
            for (long i = 7; i >= 0; i += -1)
            {
                // Math.Pow returns a double, so it is converted back to a long mask; for i = 2 the
                // mask is 4, and any nonzero AND result converts to true.
                bool slotUsed = Convert.ToBoolean(slot_nb & Convert.ToInt64(Math.Pow(2, i)));

                if (slotUsed == true)
                {
                    slotfreestatus = slotfreestatus + "1";
                }

                else
                {
                    slotfreestatus = slotfreestatus + "0";
                }
            }

            // Label B is written for every reply, including values that none of the branches below
            // recognise.
            Label_SlotsStatusB.Text = "Programming Iteration : " + MTPIteration.ToString() + " - " + slotfreestatus;

            // Only masks whose used slots fill up from bit 0 (0, 1, 3, 7 … 255) are recognised,
            // and the count shown is 8 minus the set bits, so 15 gives 4. Any other value, such as
            // 5, leaves Label_SlotsStatusA and GroupBox_MTP3 as they were.
            if (MTPIteration == 0)
            {
                Label_SlotsStatusA.Text = "8 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 1)
            {
                Label_SlotsStatusA.Text = "7 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 3)
            {
                Label_SlotsStatusA.Text = "6 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 7)
            {
                Label_SlotsStatusA.Text = "5 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 15)
            {
                Label_SlotsStatusA.Text = "4 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 31)
            {
                Label_SlotsStatusA.Text = "3 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 63)
            {
                Label_SlotsStatusA.Text = "2 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 127)
            {
                Label_SlotsStatusA.Text = "1 Programmation available";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 255)
            {
                Label_SlotsStatusA.Text = "No programmation available";
                // With all eight bits set no slot is left, so the programming group box is
                // disabled.
                GroupBox_MTP3.Enabled = false;
            }
            Cursor = Cursors.Default;
        }

        #endregion

        #region "GroupBox_MTP_SARA_Prog"

        /// <summary>
        /// Writes the seven temperature compensation coefficients after the user confirms, then
        /// sends the slot update command. Nothing is sent if any box fails to parse or falls out of
        /// range.
        /// </summary>
        private void Button_Prog_Compensation_MTP_Click(object sender, EventArgs e)
        {

            // Cancel returns before the cursor is changed, so nothing needs restoring on that
            // path.
            if (MessageBox.Show("Warning : You're going to program the MTP of the GYPRO® or AXO® sensor!\r\nIt's an irreversible operation !", "Warning",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            // Held as long, so an entry wider than its field still parses and is then caught by
            // the range checks below instead of failing in conversion.
            long MTP_SF2 = 0;
            long MTP_B2 = 0;
            long MTP_B1 = 0;
            long MTP_B0 = 0;
            long MTP_SF1 = 0;
            long MTP_SF0 = 0;
            long MTP_TMID = 0;

            try
            {

                // The boxes are read in the base the DEC/HEX toggle last set. Convert.ToInt64
                // throws on an empty or non-numeric decimal box, and the catch reports it without
                // sending anything.
                if (!DecHex_Comp_MTP_SARA)
                {
                    MTP_SF2 = Convert.ToInt64(TextBox_MTP_SF2.Text);
                    MTP_B2 = Convert.ToInt64(TextBox_MTP_B2.Text);
                    MTP_B1 = Convert.ToInt64(TextBox_MTP_B1.Text);
                    MTP_B0 = Convert.ToInt64(TextBox_MTP_B0.Text);
                    MTP_SF1 = Convert.ToInt64(TextBox_MTP_SF1.Text);
                    MTP_SF0 = Convert.ToInt64(TextBox_MTP_SF0.Text);
                    MTP_TMID = Convert.ToInt64(TextBox_MTP_TMID.Text);
                }

                else
                {
                    MTP_SF2 = FromHex(TextBox_MTP_SF2.Text);
                    MTP_B2 = FromHex(TextBox_MTP_B2.Text);
                    MTP_B1 = FromHex(TextBox_MTP_B1.Text);
                    MTP_B0 = FromHex(TextBox_MTP_B0.Text);
                    MTP_SF1 = FromHex(TextBox_MTP_SF1.Text);
                    MTP_SF0 = FromHex(TextBox_MTP_SF0.Text);
                    MTP_TMID = FromHex(TextBox_MTP_TMID.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // The limits match the widths the messages give: SF2 and B2 are 16 bits, B1, B0, SF1
            // and SF0 are 30 bits, and TMID is 20 bits. The first value out of range stops the
            // handler, and the later ones are not checked.
            if ((MTP_SF2 > 65535) | (MTP_SF2 < 0))
            {
                MessageBox.Show("Error : SF2 (MTP) value should be comprised between 0 (0) and 65535 (FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_B2 > 65535) | (MTP_B2 < 0))
            {
                MessageBox.Show("Error : B2 (MTP) value should be comprised between 0 (0) and 65535 (FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_B1 > 1073741823) | (MTP_B1 < 0))
            {
                MessageBox.Show("Error : B1 (MTP) value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_B0 > 1073741823) | (MTP_B0 < 0))
            {
                MessageBox.Show("Error : B0 (MTP) value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_SF1 > 1073741823) | (MTP_SF1 < 0))
            {
                MessageBox.Show("Error : SF1 (MTP) value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_SF0 > 1073741823) | (MTP_SF0 < 0))
            {
                MessageBox.Show("Error : SFO (MTP) value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_TMID > 1048575) | (MTP_TMID < 0))
            {
                MessageBox.Show("Error : TMID (MTP) value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // A zero coefficient is sent as -1 instead of 0. Since every value is at least 0 after
            // the checks above, a -1 on the line can only come from an entered zero.
            if (MTP_SF2 == 0)
                MTP_SF2 = -1;
            if (MTP_B2 == 0)
                MTP_B2 = -1;
            if (MTP_B1 == 0)
                MTP_B1 = -1;
            if (MTP_B0 == 0)
                MTP_B0 = -1;
            if (MTP_SF1 == 0)
                MTP_SF1 = -1;
            if (MTP_SF0 == 0)
                MTP_SF0 = -1;
            if (MTP_TMID == 0)
                MTP_TMID = -1;

            try
            {
                // The command line comes first, then the seven values as decimal text, one per
                // line, in the fixed order SF2, B2, B1, B0, SF1, SF0, TMID. The lines carry no
                // names, so reordering these writes changes which coefficient gets which value.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCompensationMTP);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_SF2.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_B2.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_B1.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_B0.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_SF1.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_SF0.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_TMID.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                // A write that fails partway leaves the earlier lines already sent. The handler
                // only reports the error, and the slot update command is not sent.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // A fixed one-second wait with no reply read, so the label means only that every line
            // was written without an exception.
            Thread.Sleep(1000);
            Label_CompCoefficientsProgrammed.Text = "Temperature Compensation Coefficients Programmed !";

            try
            {
                // Command "14" is sent after the coefficients, and the label below treats it as
                // the slot status refresh. It is sent only once the coefficients were written.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorUpdateMTPSlotNumber);
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // Second fixed wait after the slot update. Again no answer is read before the label
            // reports success.
            Thread.Sleep(1000);
            Label_CompCoefficientsProgrammed.Text = "Temperature Compensation Coefficients Programmed !\r\nMTP Slots status updated !";


            Cursor = Cursors.Default;
        }



        /// <summary>
        /// Same confirm, parse, range-check and send sequence as the compensation handler, for the
        /// two temperature sensor calibration values, with no slot update afterwards.
        /// </summary>
        private void Button_Prog_Calibration_MTP_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Warning : You're going to program the MTP of the GYPRO2300 !\r\nIt's an irreversible operation !", "Warning",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            long MTP_Gain_Sensor = 0;
            long MTP_Offset_Sensor = 0;

            try
            {
                // Uses the same DecHex_Comp_MTP_SARA flag because Button_DECHEX_MTP_Click converts
                // TextBox_MTP_Gain and TextBox_MTP_Offset together with the seven compensation
                // boxes.
                if (!DecHex_Comp_MTP_SARA)
                {
                    MTP_Gain_Sensor = Convert.ToInt64(TextBox_MTP_Gain.Text);
                    MTP_Offset_Sensor = Convert.ToInt64(TextBox_MTP_Offset.Text);
                }
                else
                {
                    MTP_Gain_Sensor = FromHex(TextBox_MTP_Gain.Text);
                    MTP_Offset_Sensor = FromHex(TextBox_MTP_Offset.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // Both values are limited to 12 bits, 0 to 4095, so a decimal entry of 4096 is
            // rejected here before anything is written.
            if ((MTP_Gain_Sensor > 4095) | (MTP_Gain_Sensor < 0))
            {
                MessageBox.Show("Error : Gain (MTP) value should be comprised between 0 (0) and 4095 (FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            if ((MTP_Offset_Sensor > 4095) | (MTP_Offset_Sensor < 0))
            {
                MessageBox.Show("Error : Offset (MTP) value should be comprised between 0 (0) and 4095 (FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // As with the compensation coefficients, an entered zero goes out as -1.
            if (MTP_Gain_Sensor == 0)
                MTP_Gain_Sensor = -1;

            if (MTP_Offset_Sensor == 0)
                MTP_Offset_Sensor = -1;

            try
            {
                // Order on the line is command, gain, offset, each followed by the transfer pause.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCalibrationMTP);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_Gain_Sensor.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(MTP_Offset_Sensor.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            // A shorter fixed wait of 200 ms; no reply is read before the success label is set.
            Thread.Sleep(200);
            Label_CalibCoefficientsProgrammed.Text = "Temperature Sensor Calibration Coefficients Programmed !";

            Cursor = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// conversion décimal / hexadécimal dans l'onglet MTP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Button_DECHEX_MTP_Click(object sender, EventArgs e)
        {
            // set to 0 if there are any empty textboxes
            if (string.IsNullOrEmpty(TextBox_MTP_SF2.Text))
            {
                TextBox_MTP_SF2.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_B2.Text))
            {
                TextBox_MTP_B2.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_B1.Text))
            {
                TextBox_MTP_B1.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_B0.Text))
            {
                TextBox_MTP_B0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_SF1.Text))
            {
                TextBox_MTP_SF1.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_SF0.Text))
            {
                TextBox_MTP_SF0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_TMID.Text))
            {
                TextBox_MTP_TMID.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_Gain.Text))
            {
                TextBox_MTP_Gain.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_Offset.Text))
            {
                TextBox_MTP_Offset.Text = "0";
            }

            // The boxes were filled with "0" above so that an empty box converts instead of
            // throwing. All nine boxes are converted in one pass in the base the flag says they
            // hold now; a box that does not convert puts every box back as it was.
            TextBox[] boxes = { TextBox_MTP_SF2, TextBox_MTP_B2, TextBox_MTP_B1, TextBox_MTP_B0, TextBox_MTP_SF1, TextBox_MTP_SF0, TextBox_MTP_TMID, TextBox_MTP_Gain, TextBox_MTP_Offset };
            // The texts are saved after the empty boxes were filled, so a failed conversion
            // restores "0" rather than an empty box.
            string[] shown = Array.ConvertAll(boxes, box => box.Text);
            try
            {
                // When the flag is false the boxes hold decimal and are rewritten through ToHex.
                // The button then shows "DEC", the base a further click returns to. The flag is
                // set last, so a throw in any of the nine conversions leaves both flag and button
                // text unchanged.
                if (!DecHex_Comp_MTP_SARA)
                {
                    TextBox_MTP_SF2.Text = ToHex(Convert.ToInt64(TextBox_MTP_SF2.Text));
                    TextBox_MTP_B2.Text = ToHex(Convert.ToInt64(TextBox_MTP_B2.Text));
                    TextBox_MTP_B1.Text = ToHex(Convert.ToInt64(TextBox_MTP_B1.Text));
                    TextBox_MTP_B0.Text = ToHex(Convert.ToInt64(TextBox_MTP_B0.Text));
                    TextBox_MTP_SF1.Text = ToHex(Convert.ToInt64(TextBox_MTP_SF1.Text));
                    TextBox_MTP_SF0.Text = ToHex(Convert.ToInt64(TextBox_MTP_SF0.Text));
                    TextBox_MTP_TMID.Text = ToHex(Convert.ToInt64(TextBox_MTP_TMID.Text));
                    TextBox_MTP_Gain.Text = ToHex(Convert.ToInt64(TextBox_MTP_Gain.Text));
                    TextBox_MTP_Offset.Text = ToHex(Convert.ToInt64(TextBox_MTP_Offset.Text));

                    Button_DECHEX_MTP.Text = "DEC";

                    DecHex_Comp_MTP_SARA = true;
                }

                else
                {
                    // Reverse direction: each hex text goes through FromHex and comes back as a
                    // decimal string, and the button offers "HEX" again.
                    TextBox_MTP_SF2.Text = FromHex(TextBox_MTP_SF2.Text).ToString();
                    TextBox_MTP_B2.Text = FromHex(TextBox_MTP_B2.Text).ToString();
                    TextBox_MTP_B1.Text = FromHex(TextBox_MTP_B1.Text).ToString();
                    TextBox_MTP_B0.Text = FromHex(TextBox_MTP_B0.Text).ToString();
                    TextBox_MTP_SF1.Text = FromHex(TextBox_MTP_SF1.Text).ToString();
                    TextBox_MTP_SF0.Text = FromHex(TextBox_MTP_SF0.Text).ToString();
                    TextBox_MTP_TMID.Text = FromHex(TextBox_MTP_TMID.Text).ToString();
                    TextBox_MTP_Gain.Text = FromHex(TextBox_MTP_Gain.Text).ToString();
                    TextBox_MTP_Offset.Text = FromHex(TextBox_MTP_Offset.Text).ToString();

                    Button_DECHEX_MTP.Text = "HEX";

                    DecHex_Comp_MTP_SARA = false;
                }
            }

            catch (Exception ex)
            {
                for (int i = 0; i < boxes.Length; i++) { boxes[i].Text = shown[i]; }
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region "GroupBox_MTP_SINA"

        /// <summary>
        /// Copies the compensation and calibration coefficients entered on other tabs into the SINA
        /// MTP boxes, writing them as decimal text whichever base the sources hold.
        /// </summary>
        private void Button_CoeffTab2_SINA_Click(object sender, EventArgs e)
        {
            // The target boxes are put in decimal mode before any copy, because every path below
            // writes decimal text. The button shows "HEX", the base the next toggle would switch
            // to. This is done even if the copy then fails.
            Button_DECHEX_MTP_SINA.Text = "HEX";

            DecHex_Comp_MTP_SINA = false;

            // Empty source boxes are set to "0" in place, so the source tabs show the zero
            // afterwards and FromHex never receives an empty string.
            if (string.IsNullOrEmpty(TextBox_V0.Text))
            {
                TextBox_V0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_S0.Text))
            {
                TextBox_S0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_VTEMP0.Text))
            {
                TextBox_VTEMP0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_ANULL.Text))
            {
                TextBox_ANULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_ASCALE.Text))
            {
                TextBox_ASCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_BNULL.Text))
            {
                TextBox_BNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_BSCALE.Text))
            {
                TextBox_BSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_CNULL.Text))
            {
                TextBox_CNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_CSCALE.Text))
            {
                TextBox_CSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_DNULL.Text))
            {
                TextBox_DNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_DSCALE.Text))
            {
                TextBox_DSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_Gain_SINA.Text))
            {
                TextBox_Gain_SINA.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_Offset_SINA.Text))
            {
                TextBox_Offset_SINA.Text = "0";
            }

            try
            {
                // Gain and offset follow DecHex_Cal_SINA, while the other coefficients follow
                // DecHex_Comp_SINA. Each group is read in the base of its own source tab. Decimal
                // entries are copied as text without being parsed.
                if (!DecHex_Cal_SINA)
                {
                    // Decimal text is copied unchecked, so a non-numeric entry reaches the MTP box
                    // as typed and does not throw here.
                    TextBox_MTP_Gain_SINA.Text = TextBox_Gain_SINA.Text;
                    TextBox_MTP_Offset_SINA.Text = TextBox_Offset_SINA.Text;
                }

                else
                {
                    TextBox_MTP_Gain_SINA.Text = FromHex(TextBox_Gain_SINA.Text).ToString();
                    TextBox_MTP_Offset_SINA.Text = FromHex(TextBox_Offset_SINA.Text).ToString();
                }

                if (!DecHex_Comp_SINA)
                {

                    TextBox_MTP_V0.Text = TextBox_V0.Text;
                    TextBox_MTP_S0.Text = TextBox_S0.Text;
                    TextBox_MTP_VTEMP0.Text = TextBox_VTEMP0.Text;
                    TextBox_MTP_ANULL.Text = TextBox_ANULL.Text;
                    TextBox_MTP_ASCALE.Text = TextBox_ASCALE.Text;
                    TextBox_MTP_BNULL.Text = TextBox_BNULL.Text;
                    TextBox_MTP_BSCALE.Text = TextBox_BSCALE.Text;
                    TextBox_MTP_CNULL.Text = TextBox_CNULL.Text;
                    TextBox_MTP_CSCALE.Text = TextBox_CSCALE.Text;
                    TextBox_MTP_DNULL.Text = TextBox_DNULL.Text;
                    TextBox_MTP_DSCALE.Text = TextBox_DSCALE.Text;
                }

                else
                {

                    // Hex sources are converted one by one; the first text FromHex rejects throws
                    // and ends the copy.
                    TextBox_MTP_V0.Text = FromHex(TextBox_V0.Text).ToString();
                    TextBox_MTP_S0.Text = FromHex(TextBox_S0.Text).ToString();
                    TextBox_MTP_VTEMP0.Text = FromHex(TextBox_VTEMP0.Text).ToString();
                    TextBox_MTP_ANULL.Text = FromHex(TextBox_ANULL.Text).ToString();
                    TextBox_MTP_ASCALE.Text = FromHex(TextBox_ASCALE.Text).ToString();
                    TextBox_MTP_BNULL.Text = FromHex(TextBox_BNULL.Text).ToString();
                    TextBox_MTP_BSCALE.Text = FromHex(TextBox_BSCALE.Text).ToString();
                    TextBox_MTP_CNULL.Text = FromHex(TextBox_CNULL.Text).ToString();
                    TextBox_MTP_CSCALE.Text = FromHex(TextBox_CSCALE.Text).ToString();
                    TextBox_MTP_DNULL.Text = FromHex(TextBox_DNULL.Text).ToString();
                    TextBox_MTP_DSCALE.Text = FromHex(TextBox_DSCALE.Text).ToString();

                }
            }

            catch (Exception ex)
            {
                // A failed conversion stops the copy midway. Boxes written before it keep their
                // new text, and gain and offset are always written before the other coefficients.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            Label_TransferTab2to3_SINA.Text = "Done !";
            // Timer1 is started only after a complete copy, together with the "Done !" label.
            Timer1.Enabled = true;
        }

        /// <summary>
        /// Five-slot version of Button_MTPSLOTNB_Click: it sends the same command and reads the
        /// same reply, but shows and counts only bits 4 down to 0.
        /// </summary>
        private void Button_MTPSLOTNB_SINA_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            long MTPIteration = 0;
            string slotfreestatus = "";
            long slot_nb = 0;

            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorMTPSlotsNumber);
                Thread.Sleep(Constants.TRANSFERT_USB);
                // A failed read shows its message and leaves the labels as they were.
                MTPIteration = Convert.ToInt64(SerialPort_Arduino.ReadLine());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }

            slot_nb = MTPIteration;

            // Bits 4 to 0, most significant first, so a reply of 3 shows "00011".
            for (long i = 4; i >= 0; i += -1)
            {
                bool slotUsed = Convert.ToBoolean(slot_nb & Convert.ToInt64(Math.Pow(2, i)));

                if (slotUsed == true)
                {
                    slotfreestatus = slotfreestatus + "1";
                }

                else
                {
                    slotfreestatus = slotfreestatus + "0";
                }
            }

            Label_SlotsStatusB_SINA.Text = "Programming Iteration : " + MTPIteration.ToString() + " - " + slotfreestatus;

            // Recognised replies are 0, 1, 3, 7, 15 and 31, giving 5 minus the set bits, and other
            // values leave Label_SlotsStatusA_SINA unchanged. These branches set GroupBox_MTP3,
            // the same group box the eight-slot handler sets, so the latest recognised reply from
            // either handler decides its state.
            if (MTPIteration == 0)
            {
                Label_SlotsStatusA_SINA.Text = "5 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 1)
            {
                Label_SlotsStatusA_SINA.Text = "4 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 3)
            {
                Label_SlotsStatusA_SINA.Text = "3 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 7)
            {
                Label_SlotsStatusA_SINA.Text = "2 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 15)
            {
                Label_SlotsStatusA_SINA.Text = "1 Programmations available !";
                GroupBox_MTP3.Enabled = true;

            }
            else if (MTPIteration == 31)
            {
                // 31 has all five bits set, so no slot remains and GroupBox_MTP3 is disabled.
                Label_SlotsStatusA_SINA.Text = "No programmation available";
                GroupBox_MTP3.Enabled = false;
            }
            Cursor = Cursors.Default;
        }
        #endregion

    }
}
