/*
 * Event handlers and helpers of the main form that read, edit and write sensor coefficient sets
 * and output selections over the Arduino serial port. Each exchange writes a command constant with
 * WriteLine and waits Constants.TRANSFERT_USB. It then reads one reply line per coefficient, or
 * writes one line per value. For each coefficient group, the order in which lines are read matches
 * the order in which values are written. Three flags, DecHex_Comp_SARA, DecHex_Cal_SINA and
 * DecHex_Comp_SINA, record whether a group of text boxes holds decimal text (false) or text made
 * by ToHex (true); the read, write and toggle handlers all use them to choose how to parse or
 * format. RunningDevice.TempCal and RunningDevice.OutputComp mirror the last output selection that
 * was sent successfully, and they decide which selection the toggle buttons send next.
 */
using Evaluation_Tool.Properties;
using Evaluation_Tool.Sources_Files.Class;
using System;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        #region SARA if
        #region Temperature Compensation
        /// <summary>
        /// Sends the compensation read command and fills the seven SARA boxes from seven reply
        /// lines, assigned in the order SF2, B2, B1, B0, SF1, SF0, TMID. Button_WriteTempComp_Click
        /// sends values in this same order. ReadLine blocks until a newline arrives or the port's
        /// read timeout expires. A failure partway through leaves the earlier boxes already
        /// updated.
        /// </summary>
        private void Button_ReadTempComp_Click(object sender, EventArgs e)
        {
            // The handler runs on the UI thread, so the form is frozen during Sleep and ReadLine;
            // the wait cursor shows this until one of the resets below.
            this.Cursor = Cursors.WaitCursor;

            // With the flag false, each box gets the reply text unchanged. With it true, each line
            // is parsed as decimal and shown through ToHex, so the boxes stay in the base the
            // toggle last chose.
            if (DecHex_Comp_SARA == false) // HEX
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCompensation);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // Reply lines are taken strictly in sequence. Assigning them to other boxes or
                    // reading fewer than seven would shift every later value and leave unread
                    // lines in the input buffer for the next command.
                    TextBox_SF2.Text = SerialPort_Arduino.ReadLine();
                    TextBox_B2.Text = SerialPort_Arduino.ReadLine();
                    TextBox_B1.Text = SerialPort_Arduino.ReadLine();
                    TextBox_B0.Text = SerialPort_Arduino.ReadLine();
                    TextBox_SF1.Text = SerialPort_Arduino.ReadLine();
                    TextBox_SF0.Text = SerialPort_Arduino.ReadLine();
                    TextBox_TMID.Text = SerialPort_Arduino.ReadLine();
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else // DEC
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCompensation);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // Convert.ToInt64 throws FormatException on a line that is not a decimal
                    // integer. The catch reports it, and boxes filled before that line keep their
                    // new text.
                    TextBox_SF2.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_B2.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_B1.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_B0.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_SF1.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_SF0.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_TMID.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                }
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Validates and sends the seven SARA coefficients. All boxes are parsed first, and the
        /// handler stops with a message box at the first parse failure or out-of-range value,
        /// sending nothing. Only then does it write the command followed by one line per value.
        /// </summary>
        private void Button_WriteTempComp_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // if textbox is empty
            if (string.IsNullOrEmpty(TextBox_SF0.Text)) { TextBox_SF0.Text = "0"; }
            // These replacements are written back into the boxes, so an empty field shows 0
            // afterwards even when the write is later rejected.
            if (string.IsNullOrEmpty(TextBox_SF1.Text)) { TextBox_SF1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_SF2.Text)) { TextBox_SF2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B0.Text)) { TextBox_B0.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B1.Text)) { TextBox_B1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B2.Text)) { TextBox_B2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_TMID.Text)) { TextBox_TMID.Text = "0"; }

            // Declare the variable have to be in the range to be send to the device
            long SF2_Temp_Send = 0;
            long B2_Temp_Send = 0;
            long B1_Temp_Send = 0;
            long B0_Temp_Send = 0;
            long SF1_Temp_Send = 0;
            long SF0_Temp_Send = 0;
            long TMID_Temp_Send = 0;

            // Each box is parsed according to DecHex_Comp_SARA: Convert.ToInt64 on decimal text
            // when false, FromHex when true. A failure in any of the seven aborts the whole write
            // before the range checks.
            try
            {
                if (DecHex_Comp_SARA == false) // if HEX
                {
                    // Store the value
                    SF2_Temp_Send = Convert.ToInt64(TextBox_SF2.Text);
                    B2_Temp_Send = Convert.ToInt64(TextBox_B2.Text);
                    B1_Temp_Send = Convert.ToInt64(TextBox_B1.Text);
                    B0_Temp_Send = Convert.ToInt64(TextBox_B0.Text);
                    SF1_Temp_Send = Convert.ToInt64(TextBox_SF1.Text);
                    SF0_Temp_Send = Convert.ToInt64(TextBox_SF0.Text);
                    TMID_Temp_Send = Convert.ToInt64(TextBox_TMID.Text);
                }
                else // if DEC
                {
                    // Store the value
                    SF2_Temp_Send = FromHex(TextBox_SF2.Text);
                    B2_Temp_Send = FromHex(TextBox_B2.Text);
                    B1_Temp_Send = FromHex(TextBox_B1.Text);
                    B0_Temp_Send = FromHex(TextBox_B0.Text);
                    SF1_Temp_Send = FromHex(TextBox_SF1.Text);
                    SF0_Temp_Send = FromHex(TextBox_SF0.Text);
                    TMID_Temp_Send = FromHex(TextBox_TMID.Text);
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                return;
            }

            // Check if the SF2 value is in the supported range (0 to 65535)
            if ((SF2_Temp_Send > 65535) | (SF2_Temp_Send < 0))
            {
                // The limits are field widths: 65535 is 16 bits, 1073741823 is 30 bits and 1048575
                // is 20 bits. Convert.ToInt64 accepts text such as "-3", so the lower bound of 0
                // is what rejects negative input.
                MessageBox.Show("Error : SF2 value should be comprised between 0 (0) and 65535 (FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the B2 value is in the supported range (0 to 65535)
            if ((B2_Temp_Send > 65535) | (B2_Temp_Send < 0))
            {
                MessageBox.Show("Error : B2 value should be comprised between 0 (0) and 65535 (FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the B1 value is in the supported range (0 to 1073741823)
            if ((B1_Temp_Send > 1073741823) | (B1_Temp_Send < 0))
            {
                MessageBox.Show("Error : B1 value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the B0 value is in the supported range (0 to 1073741823)
            if ((B0_Temp_Send > 1073741823) | (B0_Temp_Send < 0))
            {
                MessageBox.Show("Error : B0 value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the SF1 value is in the supported range (0 to 1073741823)
            if ((SF1_Temp_Send > 1073741823) | (SF1_Temp_Send < 0))
            {
                MessageBox.Show("Error : SF1 value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the SF0 value is in the supported range (0 to 1073741823)
            if ((SF0_Temp_Send > 1073741823) | (SF0_Temp_Send < 0))
            {
                MessageBox.Show("Error : SF0 value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the TMID value is in the supported range (0 to 1048575)
            if ((TMID_Temp_Send > 1048575) | (TMID_Temp_Send < 0))
            {
                MessageBox.Show("Error : TMID value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }

            // if value write is 0, then write -1 instead of 0
            if (SF2_Temp_Send == 0) { SF2_Temp_Send = -1; }
            // The zero-to-minus-one mapping runs after every range check, so the -1 itself is
            // never tested. For example, a B2 of 0 passes the 0..65535 check and then goes out as
            // the line "-1".
            if (B2_Temp_Send == 0) { B2_Temp_Send = -1; }
            if (B1_Temp_Send == 0) { B1_Temp_Send = -1; }
            if (B0_Temp_Send == 0) { B0_Temp_Send = -1; }
            if (SF1_Temp_Send == 0) { SF1_Temp_Send = -1; }
            if (SF0_Temp_Send == 0) { SF0_Temp_Send = -1; }
            if (TMID_Temp_Send == 0) { TMID_Temp_Send = -1; }

            try
            {
                // Values carry no labels: only their position after the command tells them apart.
                // A TRANSFERT_USB pause separates every pair of lines.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCompensation);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(SF2_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(B2_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(B1_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(B0_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(SF1_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(SF0_Temp_Send.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(TMID_Temp_Send.ToString());

                // Check alert
                Thread.Sleep(Constants.TRANSFERT_USB);
                // No reply is read back, so this alert means only that every WriteLine returned
                // without throwing.
                FlatErrorAlert("succes", "Coefficients written !");
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Switches the seven SARA boxes between decimal text and ToHex text, and flips
        /// DecHex_Comp_SARA together with the button caption. The caption names the base the next
        /// click will produce: after a decimal-to-hex switch it reads "DEC".
        /// </summary>
        private void Button_DECHEX_TempComp_Click(object sender, EventArgs e)
        {
            // if TB is empty
            if (string.IsNullOrEmpty(TextBox_SF0.Text)) { TextBox_SF0.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_SF1.Text)) { TextBox_SF1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_SF2.Text)) { TextBox_SF2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B0.Text)) { TextBox_B0.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B1.Text)) { TextBox_B1.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_B2.Text)) { TextBox_B2.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_TMID.Text)) { TextBox_TMID.Text = "0"; }
            // The texts are saved after empty boxes became "0", so a failed toggle restores those
            // zeros rather than the empty fields.
            TextBox[] boxes = { TextBox_SF2, TextBox_B2, TextBox_B1, TextBox_B0, TextBox_SF1, TextBox_SF0, TextBox_TMID };
            string[] shown = Array.ConvertAll(boxes, box => box.Text);
            try
            {
                if (DecHex_Comp_SARA == false) // if HEX
                {
                    // See hex value
                    TextBox_SF2.Text = ToHex(Convert.ToInt64(TextBox_SF2.Text));
                    TextBox_B2.Text = ToHex(Convert.ToInt64(TextBox_B2.Text));
                    TextBox_B1.Text = ToHex(Convert.ToInt64(TextBox_B1.Text));
                    TextBox_B0.Text = ToHex(Convert.ToInt64(TextBox_B0.Text));
                    TextBox_SF1.Text = ToHex(Convert.ToInt64(TextBox_SF1.Text));
                    TextBox_SF0.Text = ToHex(Convert.ToInt64(TextBox_SF0.Text));
                    TextBox_TMID.Text = ToHex(Convert.ToInt64(TextBox_TMID.Text));

                    // The flag and caption change only after all seven boxes have converted. An
                    // exception above leaves the flag and, through the catch, the boxes as they
                    // were.
                    Button_DECHEX_TempComp.Text = "DEC";
                    DecHex_Comp_SARA = true;
                }
                else // if DEC
                {
                    // See DEC value
                    TextBox_SF2.Text = FromHex(TextBox_SF2.Text).ToString();
                    TextBox_B2.Text = FromHex(TextBox_B2.Text).ToString();
                    TextBox_B1.Text = FromHex(TextBox_B1.Text).ToString();
                    TextBox_B0.Text = FromHex(TextBox_B0.Text).ToString();
                    TextBox_SF1.Text = FromHex(TextBox_SF1.Text).ToString();
                    TextBox_SF0.Text = FromHex(TextBox_SF0.Text).ToString();
                    TextBox_TMID.Text = FromHex(TextBox_TMID.Text).ToString();

                    Button_DECHEX_TempComp.Text = "HEX";
                    DecHex_Comp_SARA = false;
                }
            }
            catch (Exception ee)
            {
                for (int i = 0; i < boxes.Length; i++) { boxes[i].Text = shown[i]; }
                MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
        #region Temperature Ouput Selection
        /// <summary>
        /// Sends whichever temperature output selection is opposite to RunningDevice.TempCal. The
        /// helpers change TempCal only after their writes succeed, so after a failed send the next
        /// click tries the same selection again.
        /// </summary>
        private void Button_RAWCAL_TempOut_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (RunningDevice.TempCal)
            {
                TOUT_SEL_0_SINA(); // Output raw temperature
            }
            else
            {
                TOUT_SEL_1_SINA(); // Output calibrated temperature
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Sends the output-select command with argument "1", then shows the raw state in grey. The
        /// form and RunningDevice.TempCal are updated only after both writes succeed; an exception
        /// skips them and is reported through FlatErrorAlert.
        /// </summary>
        public void TOUT_SEL_0_SINA()
        {
            try
            {
                // The command and its one-character argument go as separate lines, each followed
                // by a pause.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorToutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("1");
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Form params
                Label_RAWCAL_TempOut_SINA.ForeColor = Constants.COLOR_GREY;
                Button_RAWCAL_TempOut_SINA.ForeColor = Constants.COLOR_GREY;
                Label_RAWCAL_TempOut_SINA.Text = "Raw temperature data on the output";
                Button_RAWCAL_TempOut_SINA.Text = "Raw";


                RunningDevice.TempCal = false;
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
            }
        }
        /// <summary>
        /// Same exchange as TOUT_SEL_0_SINA, but with argument "2". On success it sets the blue
        /// calibrated appearance and TempCal to true.
        /// </summary>
        public void TOUT_SEL_1_SINA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorToutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("2");
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Form params
                Label_RAWCAL_TempOut_SINA.ForeColor = Constants.COLOR_BLUE;
                Button_RAWCAL_TempOut_SINA.ForeColor = Constants.COLOR_BLUE;
                Label_RAWCAL_TempOut_SINA.Text = "Calibrated temperature data on the output";
                Button_RAWCAL_TempOut_SINA.Text = "Calibrated";


                RunningDevice.TempCal = true;
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
            }
        }
        #endregion
        #endregion
        #region SINA if
        #region Temperature Output Selection

        /// <summary>
        /// Reads two reply lines, gain then offset, after the calibration read command;
        /// Button_WriteTempCal_SINA_Click sends them in the same order. With DecHex_Cal_SINA true,
        /// each line is parsed as decimal and shown through ToHex; otherwise it is shown as
        /// received.
        /// </summary>
        private void Button_ReadTempCal_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (DecHex_Cal_SINA == false) // HEX
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCalibration);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    TextBox_Gain_SINA.Text = SerialPort_Arduino.ReadLine();
                    TextBox_Offset_SINA.Text = SerialPort_Arduino.ReadLine();
                }
                catch (Exception ee)
                {
                    FlatErrorAlert("error", ee.Message);
                }
            }
            else // DEC
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCalibration);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    TextBox_Gain_SINA.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_Offset_SINA.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                }
                catch (Exception ee)
                {
                    FlatErrorAlert("error", ee.Message);
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Parses gain and offset according to DecHex_Cal_SINA and checks both against 0..16383, a
        /// 14-bit field. It then maps zero to -1 and sends the command followed by gain and then
        /// offset. Any parse or range failure returns before the port is used.
        /// </summary>
        private void Button_WriteTempCal_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // if textbox is empty
            if (string.IsNullOrEmpty(TextBox_Gain_SINA.Text)) { TextBox_Gain_SINA.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_Offset_SINA.Text)) { TextBox_Offset_SINA.Text = "0"; }

            // Declare the variable have to be in the range to be send to the device
            long offset = 0;
            long gain = 0;

            try
            {
                if (DecHex_Cal_SINA == false) // if HEX
                {
                    // Store the value
                    offset = Convert.ToInt64(TextBox_Offset_SINA.Text);
                    gain = Convert.ToInt64(TextBox_Gain_SINA.Text);
                }
                else // if DEC
                {
                    // Store the value
                    offset = FromHex(TextBox_Offset_SINA.Text);
                    gain = FromHex(TextBox_Gain_SINA.Text);
                }
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
                this.Cursor = Cursors.Default;
                return;
            }

            // Check if the offset value is in the supported range (0 to 16383)
            if ((offset > 16383) | (offset < 0))
            {
                // Offset is checked before gain, so when both are out of range only the offset
                // message appears.
                FlatErrorAlert("error", "Offset value : 0 (0) to 16383 (3FFF)");
                this.Cursor = Cursors.Default;
                return;
            }
            // Check if the gain value is in the supported range (0 to 16383)
            if ((gain > 16383) | (gain < 0))
            {
                FlatErrorAlert("error", "Gain value : 0 (0) to 16383 (3FFF)");
                this.Cursor = Cursors.Default;
                return;
            }

            // As in the SARA write, the mapping runs after the range checks; an offset of 0 is
            // sent as the line "-1".
            if (gain == 0) { gain = -1; }
            if (offset == 0) { offset = -1; }

            /********************** Block for communication ***************************
             * send new gain
             * send new offset
            **************************************************************************/
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCalibration);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(gain.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(offset.ToString());

                // Check alert
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Nothing is read back after the offset, so success here only reflects writes that
                // did not throw.
                FlatErrorAlert("succes", "Coefficients written !");
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
                this.Cursor = Cursors.Default;
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Toggles the gain and offset boxes between decimal and ToHex text. DecHex_Cal_SINA and
        /// the caption flip only after both conversions succeed.
        /// </summary>
        private void Button_DECHEX_TempCal_SINA_Click(object sender, EventArgs e)
        {
            //if textbox is empty
            if (string.IsNullOrEmpty(TextBox_Gain_SINA.Text)) { TextBox_Gain_SINA.Text = "0"; }
            if (string.IsNullOrEmpty(TextBox_Offset_SINA.Text)) { TextBox_Offset_SINA.Text = "0"; }
            // Only the gain text is saved, because a failing gain conversion throws before
            // anything has changed.
            string gain = TextBox_Gain_SINA.Text;
            try
            {
                if (DecHex_Cal_SINA == false) // Dec to hex
                {
                    // See hex value
                    TextBox_Gain_SINA.Text = ToHex(Convert.ToInt64(TextBox_Gain_SINA.Text));
                    TextBox_Offset_SINA.Text = ToHex(Convert.ToInt64(TextBox_Offset_SINA.Text));

                    Button_DECHEX_TempCal_SINA.Text = "DEC";
                    DecHex_Cal_SINA = true;
                }
                else // Hex to dec
                {
                    // See DEC value
                    TextBox_Gain_SINA.Text = FromHex(TextBox_Gain_SINA.Text).ToString();
                    TextBox_Offset_SINA.Text = FromHex(TextBox_Offset_SINA.Text).ToString();

                    Button_DECHEX_TempCal_SINA.Text = "HEX";
                    DecHex_Cal_SINA = false;
                }
            }
            catch (Exception ee)
            {
                // An offset that does not convert leaves the gain as it was too.
                TextBox_Gain_SINA.Text = gain;
                FlatErrorAlert("error", ee.Message);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Sends the selection made with Constants.SPICMD_sensorGoutSel that is opposite to
        /// RunningDevice.OutputComp. A failed send leaves OutputComp as it was, so the next click
        /// retries the same selection.
        /// </summary>
        private void Button_RAWCOMP_TempOut_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (RunningDevice.OutputComp)
            {
                GOUT_SEL_0_SINA(); // Output uncompensated
            }
            else
            {
                GOUT_SEL_1_SINA(); // Output compensated
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Sends the selection command with argument "1", then sets the grey raw appearance and
        /// clears OutputComp. On an exception, neither the form nor the flag changes.
        /// </summary>
        public void GOUT_SEL_0_SINA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorGoutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("1");
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Form params
                Button_RAWCOMP_TempOut_SINA.ForeColor = Constants.COLOR_GREY;
                Button_RAWCOMP_TempOut_SINA.Text = "Raw";
                Label_RAWCOMP_TempOut_SINA.Text = "Raw data on the output";
                Label_RAWCOMP_TempOut_SINA.ForeColor = Constants.COLOR_GREY;

                RunningDevice.OutputComp = false;
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
            }
        }
        /// <summary>
        /// Counterpart of GOUT_SEL_0_SINA with argument "2"; on success it sets the blue
        /// compensated appearance and OutputComp to true.
        /// </summary>
        public void GOUT_SEL_1_SINA()
        {
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorGoutSel);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("2");
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Form params
                Label_RAWCOMP_TempOut_SINA.ForeColor = Constants.COLOR_BLUE;
                Button_RAWCOMP_TempOut_SINA.ForeColor = Constants.COLOR_BLUE;
                Button_RAWCOMP_TempOut_SINA.Text = "Compensated";
                Label_RAWCOMP_TempOut_SINA.Text = "Temperature compensated data on the output";

                RunningDevice.OutputComp = true;
            }
            catch (Exception ee)
            {

                FlatErrorAlert("error", ee.Message);
            }
        }
        #endregion
        #region Temperature Compensation
        /// <summary>
        /// Sends the same compensation read command constant as the SARA handler, but reads eleven
        /// reply lines. They are assigned in the order V0, S0, VTEMP0, ANULL, ASCALE, BNULL,
        /// BSCALE, CNULL, CSCALE, DNULL, DSCALE, which is also the order the SINA write sends.
        /// DecHex_Comp_SINA decides whether each line is shown as received or parsed and shown
        /// through ToHex.
        /// </summary>
        private void Button_ReadTempComp_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (DecHex_Comp_SINA == false) // HEX
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCompensation);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // A failure partway through leaves earlier boxes updated and any remaining
                    // reply lines unread in the input buffer.
                    TextBox_V0.Text = SerialPort_Arduino.ReadLine();
                    TextBox_S0.Text = SerialPort_Arduino.ReadLine();
                    TextBox_VTEMP0.Text = SerialPort_Arduino.ReadLine();
                    TextBox_ANULL.Text = SerialPort_Arduino.ReadLine();
                    TextBox_ASCALE.Text = SerialPort_Arduino.ReadLine();
                    TextBox_BNULL.Text = SerialPort_Arduino.ReadLine();
                    TextBox_BSCALE.Text = SerialPort_Arduino.ReadLine();
                    TextBox_CNULL.Text = SerialPort_Arduino.ReadLine();
                    TextBox_CSCALE.Text = SerialPort_Arduino.ReadLine();
                    TextBox_DNULL.Text = SerialPort_Arduino.ReadLine();
                    TextBox_DSCALE.Text = SerialPort_Arduino.ReadLine();
                }
                catch (Exception ee)
                {
                    FlatErrorAlert("error", ee.Message);
                }
            }
            else // DEC
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadTempCompensation);

                    // Display the new value to the user
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    TextBox_V0.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_S0.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_VTEMP0.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_ANULL.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_ASCALE.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_BNULL.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_BSCALE.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_CNULL.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_CSCALE.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_DNULL.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                    TextBox_DSCALE.Text = ToHex(Convert.ToInt64(SerialPort_Arduino.ReadLine()));
                }
                catch (Exception ee)
                {
                    FlatErrorAlert("error", ee.Message);
                    this.Cursor = Cursors.Default;
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Toggles the display base of the eleven boxes. Empty boxes become "0" first, so every
        /// conversion has input. The flag and caption change only after all boxes convert.
        /// </summary>
        private void Button_DECHEX_TempComp_SINA_Click(object sender, EventArgs e)
        {
            // The box order matches the read and write handlers; for this toggle, each converted
            // text simply returns to the box at the same index.
            TextBox[] boxes = { TextBox_V0, TextBox_S0, TextBox_VTEMP0, TextBox_ANULL, TextBox_ASCALE, TextBox_BNULL, TextBox_BSCALE, TextBox_CNULL, TextBox_CSCALE, TextBox_DNULL, TextBox_DSCALE };
            // if TB is empty
            foreach (TextBox box in boxes)
            {
                if (string.IsNullOrEmpty(box.Text)) { box.Text = "0"; }
            }
            try
            {
                if (DecHex_Comp_SINA == false) // Dec to hex
                {
                    // ConvertAll builds every converted text before any box is written. So "12x"
                    // in TextBox_BNULL throws while all eleven boxes still hold their old text,
                    // apart from the zeros written for empty boxes.
                    string[] hex = Array.ConvertAll(boxes, box => ToHex(Convert.ToInt64(box.Text)));
                    for (int i = 0; i < boxes.Length; i++) { boxes[i].Text = hex[i]; }

                    Button_DECHEX_TempComp_SINA.Text = "DEC";
                    DecHex_Comp_SINA = true;
                }
                else // Hex to dec
                {
                    string[] dec = Array.ConvertAll(boxes, box => FromHex(box.Text).ToString());
                    for (int i = 0; i < boxes.Length; i++) { boxes[i].Text = dec[i]; }

                    Button_DECHEX_TempComp_SINA.Text = "HEX";
                    DecHex_Comp_SINA = false;
                }
            }
            catch (Exception ee)
            {
                // No restore is needed here because no box is rewritten before a conversion fails.
                // The cursor is left alone since this handler never sets the wait cursor.
                FlatErrorAlert("error", ee.Message);
            }
        }

        /// <summary>
        /// Reads the eleven compensation boxes, checks each against the field width that the MTP
        /// write checks, and sends them with command 3 in the order command 4 replies in. Empty
        /// boxes are rewritten as "0", and a zero goes out as -1.
        /// </summary>
        private void Button_WriteTempComp_SINA_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // boxes, names and limits are parallel arrays: index i pairs a box with the name used
            // in its error message and its largest allowed value. A new coefficient needs an entry
            // at the same position in all three, and that position also fixes its place in the
            // sent sequence.
            TextBox[] boxes = { TextBox_V0, TextBox_S0, TextBox_VTEMP0, TextBox_ANULL, TextBox_ASCALE, TextBox_BNULL, TextBox_BSCALE, TextBox_CNULL, TextBox_CSCALE, TextBox_DNULL, TextBox_DSCALE };
            string[] names = { "V0", "S0", "VTEMP0", "ANULL", "ASCALE", "BNULL", "BSCALE", "CNULL", "CSCALE", "DNULL", "DSCALE" };
            // As field widths: 16777215 is 24 bits, 2147483647 is 31 bits, 1048575 is 20 bits,
            // 1073741823 is 30 bits, 2097151 is 21 bits and 524287 is 19 bits. Convert.ToInt64
            // accepts far larger numbers, so the range loop, not parsing, enforces these limits.
            long[] limits = { 16777215, 2147483647, 1048575, 1073741823, 1073741823, 1048575, 2097151, 1048575, 1048575, 524287, 524287 };
            long[] values = new long[boxes.Length];

            // if textbox is empty
            foreach (TextBox box in boxes)
            {
                if (string.IsNullOrEmpty(box.Text)) { box.Text = "0"; }
            }

            try
            {
                for (int i = 0; i < boxes.Length; i++)
                {
                    // All eleven boxes are parsed before any check, so one unparseable text
                    // anywhere, such as "1e3" in decimal mode, ends the handler with nothing sent.
                    values[i] = DecHex_Comp_SINA ? FromHex(boxes[i].Text) : Convert.ToInt64(boxes[i].Text);
                }
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
                this.Cursor = Cursors.Default;
                return;
            }

            // The checks stop at the first value out of range, and nothing is sent then.
            for (int i = 0; i < values.Length; i++)
            {
                if ((values[i] > limits[i]) | (values[i] < 0))
                {
                    // Example: a DSCALE of 600000 exceeds 524287, so the message is "DSCALE value
                    // : 0 (0) to 524287 (" followed by ToHex(524287) and ")".
                    FlatErrorAlert("error", names[i] + " value : 0 (0) to " + limits[i] + " (" + ToHex(limits[i]) + ")");
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCompensation);
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Every value line, the last one included, is followed by a TRANSFERT_USB pause
                // before the success alert.
                foreach (long value in values)
                {
                    // if value write is 0, then write -1 instead of 0
                    SerialPort_Arduino.WriteLine((value == 0 ? -1 : value).ToString());
                    Thread.Sleep(Constants.TRANSFERT_USB);
                }
                // No reply is read, so this alert reflects only that all twelve writes returned
                // without throwing.
                FlatErrorAlert("succes", "Coefficients written !");
            }
            catch (Exception ee)
            {
                FlatErrorAlert("error", ee.Message);
            }

            this.Cursor = Cursors.Default;
        }
        #endregion
        #endregion
    }

}
