/*
 * Windows Forms handlers that talk to the evaluation board over SerialPort_Arduino: they write
 * temperature compensation and calibration coefficients into the sensor's MTP, run self-tests,
 * gather support files and set up the startup-time chart. Each exchange has the same shape: a
 * command line from Constants, a pause of Constants.TRANSFERT_USB, then value lines sent or reply
 * lines read, all on the UI thread. The two MTP write handlers parse their text boxes in the base
 * that DecHex_Comp_MTP_SINA records, and only the DEC/HEX handler changes that flag while it
 * rewrites the boxes. Support capture is split: Init_Debug creates the folder, opens the read file
 * and sets the debug mode, and SendMail writes the register and sensor-info files and re-enables
 * the controls. Each init method here sets one of IsDebug, IsFreeAcq and IsSupTime and clears the
 * other two.
 */
using Evaluation_Tool.Sources_Files.Class;
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evaluation_Tool
{
    public partial class Main : Form
    {
        // Others 
        private void Button_Prog_Compensation_MTP_SINA_Click(object sender, EventArgs e)
        {

            // The warning dialog is the only gate before the write. Cancel returns before the wait
            // cursor is set, so nothing needs restoring on that path.
            DialogResult result = MessageBox.Show("Warning : You're going to program the MTP of the GYPRO® or AXO® Sensor !" + "\r\n" + "It's an irreversible operation !", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            // There is no finally block, so every later exit path resets the cursor to Default
            // itself.
            this.Cursor = Cursors.WaitCursor;

            #region Obtaining values and parsing
            // All eleven coefficients are long, so a value typed beyond int range still parses and
            // is then rejected by the range checks rather than by the parser.
            long compV0 = 0;
            long compS0 = 0;
            long compTempV0 = 0;
            long compANull = 0;
            long compAScale = 0;
            long compBNull = 0;
            long compBScale = 0;
            long compCNull = 0;
            long compCScale = 0;
            long compDNull = 0;
            long compDScale = 0;

            try
            {
                // False means the boxes hold decimal text, parsed with Convert.ToInt64; true means
                // hex text, parsed with FromHex. The flag is flipped only by the DEC/HEX button,
                // which rewrites the boxes at the same time, so the two stay in step.
                if (DecHex_Comp_MTP_SINA == false)
                {
                    compV0 = Convert.ToInt64(TextBox_MTP_V0.Text);
                    compS0 = Convert.ToInt64(TextBox_MTP_S0.Text);
                    compTempV0 = Convert.ToInt64(TextBox_MTP_VTEMP0.Text);
                    compANull = Convert.ToInt64(TextBox_MTP_ANULL.Text);
                    compAScale = Convert.ToInt64(TextBox_MTP_ASCALE.Text);
                    compBNull = Convert.ToInt64(TextBox_MTP_BNULL.Text);
                    compBScale = Convert.ToInt64(TextBox_MTP_BSCALE.Text);
                    compCNull = Convert.ToInt64(TextBox_MTP_CNULL.Text);
                    compCScale = Convert.ToInt64(TextBox_MTP_CSCALE.Text);
                    compDNull = Convert.ToInt64(TextBox_MTP_DNULL.Text);
                    compDScale = Convert.ToInt64(TextBox_MTP_DSCALE.Text);
                }
                else
                {
                    compV0 = FromHex(TextBox_MTP_V0.Text);
                    compS0 = FromHex(TextBox_MTP_S0.Text);
                    compTempV0 = FromHex(TextBox_MTP_VTEMP0.Text);
                    compANull = FromHex(TextBox_MTP_ANULL.Text);
                    compAScale = FromHex(TextBox_MTP_ASCALE.Text);
                    compBNull = FromHex(TextBox_MTP_BNULL.Text);
                    compBScale = FromHex(TextBox_MTP_BSCALE.Text);
                    compCNull = FromHex(TextBox_MTP_CNULL.Text);
                    compCScale = FromHex(TextBox_MTP_CSCALE.Text);
                    compDNull = FromHex(TextBox_MTP_DNULL.Text);
                    compDScale = FromHex(TextBox_MTP_DSCALE.Text);
                }
            }
            catch (Exception ex)
            {
                // Any box that fails to parse stops the whole write before anything is sent. For
                // example, an empty box or "12a" in decimal mode makes Convert.ToInt64 throw a
                // FormatException.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Checking wether values are correct
            // Each coefficient has its own width, given in the message as a decimal and a hex
            // maximum; V0 = 16777216 fails here. The chain is else-if, so only the first
            // out-of-range field is reported and nothing is sent.
            if (compV0 > 16777215 | compV0 < 0)
            {
                MessageBox.Show("Error : V0 value should be comprised between 0 (0) and 16777215 (FFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compS0 > 2147483647 | compS0 < 0)
            {
                MessageBox.Show("Error : S0 value should be comprised between 0 (0) and 2147483647 (7FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compTempV0 > 1048575 | compTempV0 < 0)
            {
                MessageBox.Show("Error : VTEMP0 value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }

            else if (compANull > 1073741823 | compANull < 0)
            {
                MessageBox.Show("Error : ANULL value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compAScale > 1073741823 | compAScale < 0)
            {
                MessageBox.Show("Error : ASCALE value should be comprised between 0 (0) and 1073741823 (3FFFFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compBNull > 1048575 | compBNull < 0)
            {
                MessageBox.Show("Error : BNULL value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compBScale > 2097151 | compBScale < 0)
            {
                MessageBox.Show("Error : BSCALE value should be comprised between 0 (0) and 2097151 (1FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compCNull > 1048575 | compCNull < 0)
            {
                MessageBox.Show("Error : CNULL value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compCScale > 1048575 | compCScale < 0)
            {
                MessageBox.Show("Error : CSCALE value should be comprised between 0 (0) and 1048575 (FFFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compDNull > 524287 | compDNull < 0)
            {
                MessageBox.Show("Error : DNULL value should be comprised between 0 (0) and 524287 (7FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compDScale > 524287 | compDScale < 0)
            {
                MessageBox.Show("Error : DSCALE value should be comprised between 0 (0) and 524287 (7FFFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Prepare values to be sent to the evaluation board
            // This runs after the range checks. Any coefficient equal to 0 goes to the board as
            // -1, so V0 typed as "0" is written as the line "-1". Because the checks come first,
            // the -1 never trips the lower bound.
            if (compV0 == 0)
            {
                compV0 = -1;
            }
            if (compS0 == 0)
            {
                compS0 = -1;
            }
            if (compTempV0 == 0)
            {
                compTempV0 = -1;
            }
            if (compANull == 0)
            {
                compANull = -1;
            }
            if (compAScale == 0)
            {
                compAScale = -1;
            }
            if (compBNull == 0)
            {
                compBNull = -1;
            }
            if (compBScale == 0)
            {
                compBScale = -1;
            }
            if (compCNull == 0)
            {
                compCNull = -1;
            }
            if (compCScale == 0)
            {
                compCScale = -1;
            }
            if (compDNull == 0)
            {
                compDNull = -1;
            }
            if (compDScale == 0)
            {
                compDScale = -1;
            }
            #endregion

            #region Sending values to the evaluation board
            // The command line is followed by the eleven values, one decimal line each, with a
            // TRANSFERT_USB pause after every line. The board receives the values by position, so
            // the order V0, S0, VTEMP0, then null and scale for A, B, C and D must not change.
            try 
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCompensationMTP);
                Thread.Sleep(Constants.TRANSFERT_USB);

                SerialPort_Arduino.WriteLine(compV0.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compS0.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compTempV0.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compANull.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compAScale.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compBNull.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compBScale.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compCNull.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compCScale.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compDNull.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compDScale.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                // A failure part way through, such as a write timeout, ends the handler here; the
                // lines already written before it have reached the port.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Display message
            // The one-second pauses block the UI thread. The label reports the coefficients as
            // programmed before the slot-status command is sent, so it keeps that text even if the
            // next write fails.
            Thread.Sleep(1000);
            Label_CompCoefficientsProgrammed_SINA.Text = "Temperature Compensation Coefficients Programmed !";
            try
            {
                // This is a second, separate command after the coefficient write. The label gains
                // its second line only when this write returns without an exception.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorUpdateMTPSlotNumber);
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            Thread.Sleep(1000);
            Label_CompCoefficientsProgrammed_SINA.Text = "Temperature Compensation Coefficients Programmed !" + "\r\n" + "MTP Slots status updated !";
            #endregion

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same flow as the compensation handler, with two values of at most 16383 (3FFF). It
        /// confirms, parses in the current base, range-checks, maps 0 to -1, then sends
        /// SPICMD_sensorWriteTempCalibrationMTP followed by gain and offset.
        /// </summary>
        private void Button_Prog_Calibration_MTP_SINA_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Warning : You're going to program the MTP of the GYPRO® or AXO® Sensor !" + "\r\n" + "It's an irreversible operation !", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            #region Obtaining values and parsing
            long compGain_TS = 0;
            long compOffset_TS = 0;

            try
            {
                // These two boxes share DecHex_Comp_MTP_SINA with the compensation boxes, because
                // the DEC/HEX button converts them too.
                if (DecHex_Comp_MTP_SINA == false)
                {
                    compGain_TS = Convert.ToInt64(TextBox_MTP_Gain_SINA.Text);
                    compOffset_TS = Convert.ToInt64(TextBox_MTP_Offset_SINA.Text);
                }
                else
                {
                    compGain_TS = FromHex(TextBox_MTP_Gain_SINA.Text);
                    compOffset_TS = FromHex(TextBox_MTP_Offset_SINA.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Checking wether values are correct
            if (compGain_TS > 16383 | compGain_TS < 0)
            {
                MessageBox.Show("Error : Gain value should be comprised between 0 (0) and 16383 (3FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            else if (compOffset_TS > 16383 | compOffset_TS < 0)
            {
                MessageBox.Show("Error : Offset value should be comprised between 0 (0) and 16383 (3FFF) ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Prepare values to be sent to the evaluation board
            // For example, a gain of 0 is sent as "-1" and an offset of 5 as "5".
            if (compGain_TS == 0)
            {
                compGain_TS = -1;
            }
            if (compOffset_TS == 0)
            {
                compOffset_TS = -1;
            }
            #endregion

            #region Sending values to the evaluation board
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteTempCalibrationMTP);
                Thread.Sleep(Constants.TRANSFERT_USB);

                // Gain goes before offset, since the board takes the values by position.
                SerialPort_Arduino.WriteLine(compGain_TS.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(compOffset_TS.ToString());
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            #endregion

            #region Display message
            // Here there is only a 200 ms pause and no slot-status update, unlike the compensation
            // write.
            Thread.Sleep(200);
            Label_CalibCoefficientsProgrammed_SINA.Text = "Temperature Sensor Calibration Coefficients Programmed !";
            #endregion

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Converts all thirteen MTP boxes between decimal and hex display and flips
        /// DecHex_Comp_MTP_SINA and the button caption together, so both write handlers parse in
        /// the base shown. The caption names the base the next click switches to: after converting
        /// decimal to hex it reads "DEC".
        /// </summary>
        private void Button_DECHEX_MTP_SINA_Click(object sender, EventArgs e)
        {
            // Empty boxes are filled with "0" first so they convert instead of throwing. The
            // snapshot is taken after this step, so these zeros stay in the boxes even when a
            // later conversion fails and the restore runs.
            if (string.IsNullOrEmpty(TextBox_MTP_V0.Text))
            {
                TextBox_MTP_V0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_S0.Text))
            {
                TextBox_MTP_S0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_VTEMP0.Text))
            {
                TextBox_MTP_VTEMP0.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_ANULL.Text))
            {
                TextBox_MTP_ANULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_ASCALE.Text))
            {
                TextBox_MTP_ASCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_BNULL.Text))
            {
                TextBox_MTP_BNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_BSCALE.Text))
            {
                TextBox_MTP_BSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_CNULL.Text))
            {
                TextBox_MTP_CNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_CSCALE.Text))
            {
                TextBox_MTP_CSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_DNULL.Text))
            {
                TextBox_MTP_DNULL.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_DSCALE.Text))
            {
                TextBox_MTP_DSCALE.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_Gain_SINA.Text))
            {
                TextBox_MTP_Gain_SINA.Text = "0";
            }
            if (string.IsNullOrEmpty(TextBox_MTP_Offset_SINA.Text))
            {
                TextBox_MTP_Offset_SINA.Text = "0";
            }
            // A field that does not convert puts every field back as it was, in the base the
            // flag names.
            TextBox[] boxes = { TextBox_MTP_V0, TextBox_MTP_S0, TextBox_MTP_VTEMP0, TextBox_MTP_ANULL, TextBox_MTP_ASCALE, TextBox_MTP_BNULL, TextBox_MTP_BSCALE, TextBox_MTP_CNULL, TextBox_MTP_CSCALE, TextBox_MTP_DNULL, TextBox_MTP_DSCALE, TextBox_MTP_Gain_SINA, TextBox_MTP_Offset_SINA };
            // The snapshot of every box's text is taken before any conversion, so the catch can
            // undo boxes already rewritten when a later box fails.
            string[] shown = Array.ConvertAll(boxes, box => box.Text);
            try
            {
                // Decimal to hex: each box is parsed as Int64 and passed to ToHex. For example, a
                // non-number in the Gain box fails after the eleven compensation boxes are already
                // in hex, and the snapshot puts them back.
                if (DecHex_Comp_MTP_SINA == false)
                {
                    TextBox_MTP_V0.Text = ToHex(Convert.ToInt64(TextBox_MTP_V0.Text));
                    TextBox_MTP_S0.Text = ToHex(Convert.ToInt64(TextBox_MTP_S0.Text));
                    TextBox_MTP_VTEMP0.Text = ToHex(Convert.ToInt64(TextBox_MTP_VTEMP0.Text));
                    TextBox_MTP_ANULL.Text = ToHex(Convert.ToInt64(TextBox_MTP_ANULL.Text));
                    TextBox_MTP_ASCALE.Text = ToHex(Convert.ToInt64(TextBox_MTP_ASCALE.Text));
                    TextBox_MTP_BNULL.Text = ToHex(Convert.ToInt64(TextBox_MTP_BNULL.Text));
                    TextBox_MTP_BSCALE.Text = ToHex(Convert.ToInt64(TextBox_MTP_BSCALE.Text));
                    TextBox_MTP_CNULL.Text = ToHex(Convert.ToInt64(TextBox_MTP_CNULL.Text));
                    TextBox_MTP_CSCALE.Text = ToHex(Convert.ToInt64(TextBox_MTP_CSCALE.Text));
                    TextBox_MTP_DNULL.Text = ToHex(Convert.ToInt64(TextBox_MTP_DNULL.Text));
                    TextBox_MTP_DSCALE.Text = ToHex(Convert.ToInt64(TextBox_MTP_DSCALE.Text));
                    TextBox_MTP_Gain_SINA.Text = ToHex(Convert.ToInt64(TextBox_MTP_Gain_SINA.Text));
                    TextBox_MTP_Offset_SINA.Text = ToHex(Convert.ToInt64(TextBox_MTP_Offset_SINA.Text));
                    Button_DECHEX_MTP_SINA.Text = "DEC";
                    // The flag and caption change only after all thirteen conversions succeed, so
                    // a failure leaves both as they were, matching the restored texts.
                    DecHex_Comp_MTP_SINA = true;
                }
                else
                {
                    // Hex to decimal: each box goes through FromHex and is written back as decimal
                    // text.
                    TextBox_MTP_V0.Text = FromHex(TextBox_MTP_V0.Text).ToString();
                    TextBox_MTP_S0.Text = FromHex(TextBox_MTP_S0.Text).ToString();
                    TextBox_MTP_VTEMP0.Text = FromHex(TextBox_MTP_VTEMP0.Text).ToString();
                    TextBox_MTP_ANULL.Text = FromHex(TextBox_MTP_ANULL.Text).ToString();
                    TextBox_MTP_ASCALE.Text = FromHex(TextBox_MTP_ASCALE.Text).ToString();
                    TextBox_MTP_BNULL.Text = FromHex(TextBox_MTP_BNULL.Text).ToString();
                    TextBox_MTP_BSCALE.Text = FromHex(TextBox_MTP_BSCALE.Text).ToString();
                    TextBox_MTP_CNULL.Text = FromHex(TextBox_MTP_CNULL.Text).ToString();
                    TextBox_MTP_CSCALE.Text = FromHex(TextBox_MTP_CSCALE.Text).ToString();
                    TextBox_MTP_DNULL.Text = FromHex(TextBox_MTP_DNULL.Text).ToString();
                    TextBox_MTP_DSCALE.Text = FromHex(TextBox_MTP_DSCALE.Text).ToString();
                    TextBox_MTP_Gain_SINA.Text = FromHex(TextBox_MTP_Gain_SINA.Text).ToString();
                    TextBox_MTP_Offset_SINA.Text = FromHex(TextBox_MTP_Offset_SINA.Text).ToString();
                    Button_DECHEX_MTP_SINA.Text = "HEX";
                    DecHex_Comp_MTP_SINA = false;
                }
            }
            catch (Exception ex)
            {
                // Restores each box's text from the snapshot, matched by index in boxes.
                for (int i = 0; i < boxes.Length; i++) { boxes[i].Text = shown[i]; }
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Alarm & Selftest
        /// <summary>
        /// Runs two checks and shows each as a green or red picture: an analog self-test answered
        /// as a text line, then a bit in a six-byte output frame. The button is disabled and
        /// relabelled meanwhile, and the form stays unresponsive until both finish because
        /// everything runs on the UI thread.
        /// </summary>
        private void Button_ST_Check_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Button_ST_Check.Enabled = false;
            Button_ST_Check.Text = "Checking...";
            byte stcheck_var = 0;
            try 
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorHardwareSelfTest);
                Thread.Sleep(Constants.TRANSFERT_USB);

                // The reply line must parse as a byte, and only the value 1 counts as a pass. If
                // the write, read or parse fails, stcheck_var stays 0 and the picture turns red
                // after the error box.
                stcheck_var = Convert.ToByte(SerialPort_Arduino.ReadLine());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (stcheck_var == 1)
            {
                PictureBox_ST_Analog.Image = Evaluation_Tool.Properties.Resources.check_green;
            }
            else
            {
                PictureBox_ST_Analog.Image = Evaluation_Tool.Properties.Resources.check_red;
            }
            // The second check runs even when the first one failed.
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                Thread.Sleep(Constants.TRANSFERT_USB);
                int byteIndex = 0;
                // A frame is six bytes, read one call at a time into indices 0 to 5, with each
                // Read asking for a single byte at the current index.
                byte[] uartBufferSC = new byte[6];
                do
                {
                    // fill buffer with full frame
                    SerialPort_Arduino.Read(uartBufferSC, byteIndex, 1);
                    byteIndex++;
                } while (byteIndex <= (6 - 1));

                // After the frame is taken, the output-read command is sent once more. Both serial
                // buffers are then discarded, clearing whatever is pending at that moment.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorOutputRead);
                Thread.Sleep(Constants.TRANSFERT_USB);

                SerialPort_Arduino.DiscardInBuffer();
                SerialPort_Arduino.DiscardOutBuffer();

                // Bit 0 of byte 3 decides the logic check: a byte 3 of 0x05 gives green and 0x04
                // gives red.
                if((uartBufferSC[3] & 1) == 1)   // ST DONE
                {
                    PictureBox_ST_Logic.Image = Evaluation_Tool.Properties.Resources.check_green;
                }
                else
                {
                    PictureBox_ST_Logic.Image = Evaluation_Tool.Properties.Resources.check_red;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Every catch above falls through to here, so the button and cursor are restored on
            // all paths.
            Button_ST_Check.Enabled = true;
            Button_ST_Check.Text = "Check";
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region Debug
        /// <summary>
        /// Answers true when the user refused the run, as Init_Acquisition_Gypro does, so the
        /// caller starts nothing.
        /// </summary>
        private bool Init_Debug()
        {
            // The power button and the comment box are disabled before the dialog and re-enabled
            // on Cancel, so a refused run leaves them as they were.
            Button_Power.Enabled = false;
            tb_OthersSupport.Enabled = false;

            DialogResult result = MessageBox.Show("This process will create 3 text files that you'll have manually send to Lantelix Support (support@vendor.example).\r\n" +
                                                  "Before continuing, please check your internet connection.\r\n" +
                                                  "Please don't touch and don't disconnect the Evaluation Board and until the end of the process.", "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (result == DialogResult.Cancel)
            {
                Button_Power.Enabled = true;
                tb_OthersSupport.Enabled = true;
                return true;
            }

            this.Cursor = Cursors.WaitCursor;

            // Past this point only SendMail re-enables controls here: main_button1 to
            // main_button8, Button_Power and tb_OthersSupport.
            EnableUI(false, false);

            pgb_OthersSupport.LabelColor = Color.FromArgb(255, 255, 255);
            pgb_OthersSupport.Value = 0;

            // The Support folder next to the executable is created on first use. All three support
            // files go there, each named with RunningDevice.Uid as prefix.
            if (Directory.Exists(Application.StartupPath + "\\Support\\") == false)
            {
                Directory.CreateDirectory(Application.StartupPath + "\\Support\\");
            }

            // path and sw are fields, so the writer stays open after this method returns. Only the
            // header line is written here.
            path = Application.StartupPath + "\\Support\\" + RunningDevice.Uid + "_SupportRead.txt";
            sw = File.CreateText(path);
            String outputColumn;
            // For example, OutputComp true on a sensor that is not an accelerometer gives "Angular
            // Rate [°/s]", and OutputComp false on an accelerometer gives "Acceleration [LSB]".
            if (RunningDevice.OutputComp)
            {
                if (RunningDevice.Sensor.IsAccelero)
                {
                    outputColumn = "Acceleration [g]";
                }
                else
                {
                    outputColumn = "Angular Rate [°/s]";
                }
            }
            else
            {
                if (RunningDevice.Sensor.IsAccelero)
                {
                    outputColumn = "Acceleration [LSB]";
                }
                else
                {
                    outputColumn = "Angular Rate [LSB]";
                }
            }

            String temperatureColumn = "Temperature [LSB]";
            if(RunningDevice.TempCal)
            {
                temperatureColumn = "Temperature [°C]";
            }
            // The header has three ';'-separated columns, as the rows have: output quantity,
            // temperature and self-test. Units follow OutputComp and TempCal: physical units when
            // set, raw LSB otherwise.
            sw.WriteLine(outputColumn + ";" + temperatureColumn + ";Self-Test");

            // These assignments select debug acquisition with an AcqTime of 30000.
            // Init_Acquisition_Startuptime sets IsSupTime in its place.
            AcqTime = 30000;
            IsDebug = true;
            IsFreeAcq = IsSupTime = false;
            return false;
        }

        /// <summary>
        /// Starts the support capture through LaunchDebugAcquisition.
        /// </summary>
        private void Button_CheckTest_Click(object sender, EventArgs e)
        {
            LaunchDebugAcquisition();
        }

        /// <summary>
        /// Writes the SupportSystemRegister and SupportSensorInfo files and opens the Support
        /// folder. No mail leaves from here; the files are left for the user to send. Progress
        /// moves to 67, 83 and 100 as the register read, the self-test and the file writes finish.
        /// </summary>
        public void SendMail()
        {
            // The array holds one entry per OTP register, read on both generations as "Read all
            // SR" does. File.WriteAllLines writes an entry left null by a failed read as an empty
            // line, so the register file still has OTPSize lines.
            String[] otp_registers = new String[RunningDevice.Sensor.ASIC.OTPSize];
            {
                #region OTP Memory
                try 
                {
                    // One command returns OTPSize lines, which are read in order into the array. A
                    // timeout part way through leaves the later entries null.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadAllSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);

                    int Counter_OTP_Read = 0;

                    do
                    {
                        otp_registers[Counter_OTP_Read] = SerialPort_Arduino.ReadLine();
                        Counter_OTP_Read++;
                    } while (Counter_OTP_Read <= RunningDevice.Sensor.ASIC.OTPSize - 1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            pgb_OthersSupport.Value = 67;

            byte stcheck_var = 0;
            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorHardwareSelfTest);
                Thread.Sleep(Constants.TRANSFERT_USB);
                // This is the same self-test exchange as Button_ST_Check. Only a reply of 1
                // records "Yes"; any other reply or a failure records "No".
                stcheck_var = Convert.ToByte(SerialPort_Arduino.ReadLine());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            String analogSelfTest = "";
            if(stcheck_var == 1)
            {
                analogSelfTest = "Yes";
            }
            else
            {
                analogSelfTest = "No";
            }
            pgb_OthersSupport.Value = 83;
            // Both are declared outside the try so the catch can close them.
            FileStream registerFile = null, sensorInfoFile = null;
            try
            {
                string registerFilePath = Application.StartupPath + "\\Support\\" + RunningDevice.Uid + "_SupportSystemRegister.txt";
                // Create a file to write to.  
                registerFile = File.Create(registerFilePath);
                // File.Create creates or truncates both files first. They are closed before
                // File.WriteAllText and File.WriteAllLines reopen the same paths, which the
                // still-open exclusive handles would otherwise block.
                string sensorInfoPath = Application.StartupPath + "\\Support\\" + RunningDevice.Uid + "_SupportSensorInfo.txt";
                sensorInfoFile = File.Create(sensorInfoPath);
                string os = string.Empty;
                // The WMI query on Win32_OperatingSystem takes the Caption of the first result and
                // leaves the loop. With no result, os stays empty.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        os = item["Caption"].ToString();
                        break;
                    }
                }
                String sensorInfo;
                // Each field sits on its own CRLF-ended line. The user's text from
                // tb_OthersSupport follows "Comments :", and Culture Info records the current
                // culture name.
                sensorInfo = "Product Reference : " + RunningDevice.Sensor.Name 
                    + "\r\nEVB Version  : " + RunningDevice.Evb.Name 
                    + "\r\nProduct UID : " + RunningDevice.Uid 
                    + "\r\nASIC Version : " + RunningDevice.Sensor.ASIC.Name 
                    + "\r\nAnalog Self Test : " + analogSelfTest
                    + "\r\nSoftware Version : " + Constants.SOFTWARE_VERS 
                    + "\r\nOS and Environment : " + os + "(" + Environment.OSVersion.ToString() + ")"
                    + "\r\nCulture Info : " + System.Globalization.CultureInfo.CurrentCulture.Name
                    + "\r\nComments :\r\n" + tb_OthersSupport.Text + "\r\n";
                registerFile.Close();
                sensorInfoFile.Close();
                File.WriteAllText(sensorInfoPath, sensorInfo);
                File.WriteAllLines(registerFilePath, otp_registers);
                pgb_OthersSupport.Value = 100;
                pgb_OthersSupport.LabelColor = Constants.COLOR_BLUE;
                llb_OthersSupport.Visible = true;
                // llb_OthersSupport is shown and the folder opened in the shell only when every
                // file was written.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\Support\\");
            }
            catch (Exception ex)
            {
                // Handles left open by an earlier failure are closed here.
                registerFile?.Close();
                sensorInfoFile?.Close();
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // These run after success and failure alike, undoing the disabling done in Init_Debug.
            main_button1.Enabled = true;
            main_button2.Enabled = true;
            main_button3.Enabled = true;
            main_button4.Enabled = true;
            main_button5.Enabled = true;
            main_button6.Enabled = true;
            main_button7.Enabled = true;
            main_button8.Enabled = true;
            Button_Power.Enabled = true;
            tb_OthersSupport.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void LinkLabelMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the default mail client with a subject built from the sensor and board names.
            System.Diagnostics.Process.Start(@"mailto:support@vendor.example?subject=[SUPPORT " + RunningDevice.Sensor.Name + " - " + RunningDevice.Evb.Name + "]");

        }

        /// <summary>
        /// Opens the Support folder in the shell; any failure, such as a missing folder, is
        /// ignored.
        /// </summary>
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Application.StartupPath + "\\Support\\");
            }
            catch (Exception)
            {

            }
        }

        private void TextBox_Debug_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+D in this box reveals and enables main_button6. The key is matched by
            // comparing its name text.
            if (e.Alt && e.Control && e.KeyCode.ToString() == "D")
            {
                main_button6.Visible = true;
                main_button6.Enabled = true;
            }
        }
        #endregion

        #region Acquisition Startup Time
        private void Button_StartupTime_Click(object sender, EventArgs e)
        {
            // Starts the startup-time run through LaunchStartupTimeAcquisition.
            LaunchStartupTimeAcquisition();
        }
        /// <summary>
        /// Prepares the startup-time chart: it clears the series, switches the mode flags to
        /// startup time, fixes the X axis to a three-second window and puts the cursor and
        /// selection at one second.
        /// </summary>
        public void Init_Acquisition_Startuptime()
        {
            EnableUI(false, false);

            btn_StartupTime.Text = "In progress";
            // X values are OLE Automation dates. A fixed reference instant serves as time zero, so
            // AddSeconds(3) ends the axis three seconds later.
            DateTime time = new DateTime(2000, 12, 31, 0, 0, 0, 0);
            lbl_Startuptime.Text = "Startup Time :" + "\r\n" + "Processing";

            chart_Startuptime.Series["Rate_Startup"].Points.Clear();

            IsSupTime = true;
            IsFreeAcq = IsDebug = false;

            chart_Startuptime.ChartAreas[0].AxisX.Minimum = time.ToOADate();
            chart_Startuptime.ChartAreas[0].AxisX.Maximum = (new DateTime(2000, 12, 31, 0, 0, 0, 0).AddSeconds(3)).ToOADate();
            // The "ff" format labels the ticks with hundredths of a second.
            chart_Startuptime.ChartAreas[0].AxisX.LabelStyle.Format = "ff";
            chart_Startuptime.ChartAreas[0].RecalculateAxesScale();
            chart_Startuptime.ChartAreas[0].CursorX.Position = (new DateTime(2000, 12, 31, 0, 0, 0, 0).AddSeconds(1)).ToOADate();
            chart_Startuptime.ChartAreas[0].CursorX.SelectionStart = (new DateTime(2000, 12, 31, 0, 0, 0, 0).AddSeconds(1)).ToOADate();
            chart_Startuptime.ChartAreas[0].CursorX.SelectionEnd = (new DateTime(2000, 12, 31, 0, 0, 0, 0).AddSeconds(1)).ToOADate();
            // Update redraws the chart right away rather than waiting for the next paint.
            chart_Startuptime.Update();
        }
        #endregion

        private void PictureBoxLogoLantelix_Click(object sender, EventArgs e)
        {
            // Opens the vendor website in the default browser through the shell.
            System.Diagnostics.Process.Start("https://www.vendor.example/");
        }

        private void PictureBoxLogoLantelix_MouseEnter(object sender, EventArgs e)
        {
            // Hover shows the highlighted logo, and MouseLeave below restores the plain one.
            pb_LantelixWebsite.Image = Evaluation_Tool.Properties.Resources.prirovex_original_hover;
        }

        private void PictureBoxLogoLantelix_MouseLeave(object sender, EventArgs e)
        {
            pb_LantelixWebsite.Image = Evaluation_Tool.Properties.Resources.prirovex_original;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Timer1 works as a one-shot because it disables itself first, so each enable gives
            // one tick.
            Timer1.Enabled = false;
            // Each transfer label is cleared only if it still reads "Done !", so other text set
            // meanwhile is kept.
            if (Label_TransferTab2to3.Text == "Done !")
            {
                Label_TransferTab2to3.Text = "";
            }
            if (Label_TransferTab2to3_SINA.Text == "Done !")
            {
                Label_TransferTab2to3_SINA.Text = "";
            }
            // lbl_Power is rewritten only once a device Uid is known; with an empty Uid the label
            // keeps its text.
            if (string.IsNullOrEmpty(RunningDevice.Uid) == false)
            {
                lbl_Power.Text = DeviceName + "\r\n" + RunningDevice.Evb.Name + "\r\n" + RunningDevice.Sensor.Series + " / " + RunningDevice.Sensor.Name + " : " + RunningDevice.Uid + "\r\nConnected !";
            }
        }
    }

}
