/*
 * Button and track-bar handlers on the main form that read and write sensor registers as decimal
 * text lines over SerialPort_Arduino. Most transactions follow one sequence: send a command
 * constant, wait Constants.TRANSFERT_USB, send the register address, wait again, then either
 * ReadLine the register value or WriteLine a new one. Every wait is a Thread.Sleep on the UI
 * thread, so the form does not respond while a handler runs. RunningDevice.Sensor.ASIC.isNewGen
 * selects register numbers and bit positions, and OTPSize bounds addresses and bulk transfers.
 * Button_WriteDirectory_Click fills the shared arrays SystemRegister and
 * SystemRegisterOriginalSARA from a file and enables Button_Write, whose handler then sends those
 * arrays, so loading must come first.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Microsoft.Win32;
using System.Resources;
using System.Management;
using System.Data.Common;
using System.Windows.Forms.DataVisualization.Charting;
using Evaluation_Tool.Sources_Files.Class;

namespace Evaluation_Tool
{
    #region class
    public partial class Main : Form
    {      
        /// <summary>
        /// Merges the number typed in TextBox_Demodphase into a 6-bit field of one register by
        /// read-modify-write, so the register's other bits keep their current contents.
        /// </summary>
        private void Button_PhaseWrite_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset after the catch, so it is restored on both success and
            // failure.
            Cursor = Cursors.WaitCursor;
            try
            {
                UInt64 phaseValue = 0;
                UInt64 registerValue = 0;

                // Convert.ToUInt32 throws on non-numeric, negative or too-large text; the catch
                // below shows the message and nothing is sent.
                phaseValue = Convert.ToUInt32(this.TextBox_Demodphase.Text);

                if (RunningDevice.Sensor.ASIC.isNewGen)
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("32");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // New generation uses register 32. The mask 0xF03FFFFF clears bits 22 to 27,
                    // and the phase is shifted into them. Example: phase 5 gives 5 << 22 =
                    // 0x01400000, which is ORed into the cleared word. The phase is not masked
                    // first, so a value above 63 also sets bits 28 and up.
                    registerValue = Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0xF03FFFFF;
                    phaseValue = phaseValue << 22;
                    registerValue = registerValue | phaseValue;

                    // The write repeats the command, address and value sequence, with the merged
                    // value sent as decimal text.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("32");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine(Convert.ToString(registerValue));
                }
                else
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("25");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    // Older generation uses register 25. The mask 0x03FFFFFF clears bits 26 to 31,
                    // the top six bits of the 32-bit word, and the phase is shifted by 26 into
                    // them. Example: phase 3 gives 0x0C000000.
                    registerValue = Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x03FFFFFF;
                    phaseValue = phaseValue << 26;
                    registerValue = registerValue | phaseValue;

                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine("25");
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine(Convert.ToString(registerValue));


                }

                // One more transfer delay after the value line, so the handler returns no sooner
                // than that after its last write.
                Thread.Sleep(Constants.TRANSFERT_USB);
            }
            catch (Exception error)
            {
                // Any serial or parse failure in either branch ends up here, and part of the
                // sequence may already have been sent.
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }     
        /// <summary>
        /// Lets the user pick a trimming file and parses it into the register arrays without
        /// sending anything to the sensor.
        /// </summary>
        private void Button_WriteDirectory_Click(object sender, EventArgs e)
        {
            if (OpenFileDialog_Write.ShowDialog() == DialogResult.OK)
            {
                // nomFich is kept so that Button_Write_Click can check that a file was chosen.
                nomFich = OpenFileDialog_Write.FileName;
                TextBox_Write.Text = nomFich;

                string text = null;
                text = File.ReadAllText(nomFich);
                MessageBox.Show(text);
                // Splitting on '\n' leaves a trailing '\r' on each line of a CRLF file, which is
                // stripped from the field below.
                TrimingFile = text.Split('\n');

                string[] fields = null;

                for (int i = 0; i <= RunningDevice.Sensor.ASIC.OTPSize; i++)
                {
                    // Only the second column is kept. Entry i of each array holds line i of the
                    // file.
                    fields = TrimingFile[i].Split('\t');
                    SystemRegister[i] = fields[1];
                    SystemRegister[i] = SystemRegister[i].Replace("\r", "");
                    // A stored "0" becomes "-1". The memory handlers below make the same
                    // substitution for address 0 and for a data value of 0 before sending.
                    if (SystemRegister[i] == "0")
                    {
                        SystemRegister[i] = "-1";
                    }

                    if (!RunningDevice.Sensor.ASIC.isNewGen)
                    {
                        // SystemRegisterOriginalSARA gets its own copy of the file values only on
                        // the old generation, whose write-all sends it in its first pass.
                        SystemRegisterOriginalSARA[i] = fields[1];
                        SystemRegisterOriginalSARA[i] = SystemRegisterOriginalSARA[i].Replace("\r", "");
                        if (SystemRegisterOriginalSARA[i] == "0")
                        {
                            SystemRegisterOriginalSARA[i] = "-1";
                        }
                    }
                }

                // The write button is enabled only after a file has been parsed.
                Button_Write.Enabled = true;
            }
        }
        /// <summary>
        /// Sends the loaded trimming values to the sensor in bulk, one decimal line per register
        /// after a write-all command, with no readback.
        /// </summary>
        private void Button_Write_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // nomFich is empty until a file has been chosen, so this rejects a write when no file
            // is loaded.
            if (string.IsNullOrEmpty(nomFich))
            {
                Cursor = Cursors.Default;
                MessageBox.Show("File name error !");
                return;
            }

            // The header line's second column must read "Value". Any other content is treated as a
            // wrong file, and nothing is sent.
            if (SystemRegister[0] != "Value")
            {
                Cursor = Cursors.Default;
                MessageBox.Show("Error with trimming file !");
                return;
            }

            try
            {
                // Entries 27 and 28 of the old-generation copy are overwritten with fixed values
                // on every write, replacing what the file held there. The new-generation branch
                // does not send this array.
                SystemRegisterOriginalSARA[27] = "400";
                SystemRegisterOriginalSARA[28] = "2611561338";

                // Entry 0 is the header and is never sent. Each loop below sends entries 1 through
                // OTPSize, one line each, with a transfer delay between lines.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteAllSR);
                Thread.Sleep(Constants.TRANSFERT_USB);

                if (RunningDevice.Sensor.ASIC.isNewGen)
                {
                    // New generation gets a single pass of SystemRegister.
                    for (int i = 1; i <= RunningDevice.Sensor.ASIC.OTPSize; i++)
                    {
                        SerialPort_Arduino.WriteLine(SystemRegister[i]);
                        Thread.Sleep(Constants.TRANSFERT_USB);
                    }
                }
                else
                {
                    //burn
                    for (int i = 1; i <= RunningDevice.Sensor.ASIC.OTPSize; i++)
                    {
                        SerialPort_Arduino.WriteLine(SystemRegisterOriginalSARA[i]);
                        Thread.Sleep(Constants.TRANSFERT_USB);
                    }
                    // A 2.5 s pause separates the two passes. The second pass reissues the
                    // write-all command and sends SystemRegister, whose entries 27 and 28 still
                    // hold the file's values.
                    Thread.Sleep(2500);


                    // The command is sent again because each write-all command is followed by
                    // exactly OTPSize value lines.
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteAllSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    for (int i = 1; i <= RunningDevice.Sensor.ASIC.OTPSize; i++)
                    {
                        SerialPort_Arduino.WriteLine(SystemRegister[i]);
                        Thread.Sleep(Constants.TRANSFERT_USB);
                    }
                }
                // A 1.5 s wait after the last line, before the cursor is restored.
                Thread.Sleep(1500);


            }
            catch (Exception error)
            {
                // After an exception the remaining lines of the current pass are not sent, and the
                // sensor may hold a partial update.
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
            }
            Cursor = Cursors.Default;

        }


        /// <summary>
        /// Disables register writing while the OTP choice is selected, so Button_MemoryWrite_Click
        /// can only be used with another choice.
        /// </summary>
        private void RadioButton_OTP_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioButton_OTP.Checked == true)
            {
                Button_MemoryWrite.Enabled = false;
            }
            else
            {
                Button_MemoryWrite.Enabled = true;
            }
        }
        /// <summary>
        /// Reads one register and shows, as a decimal number, the bit field between the LSB
        /// position (flatTrackBar1) and the MSB position (flatTrackBar2).
        /// </summary>
        private void Button_MemoryRead_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // An empty address box is treated as address 0, and the 0 is written back into the
            // box.
            if (String.IsNullOrEmpty(TextBox_MemoryAddress.Text))
            {
                TextBox_MemoryAddress.Text = "0";
            }

            // The field check comes first, so a bad LSB/MSB pair stops the handler before the
            // address is parsed.
            if (flatTrackBar1.Value > flatTrackBar2.Value)
            {
                FlatErrorAlert("error","LSB > MSB");
                Cursor = Cursors.Default;
                return;
            }

            int address = Convert.ToInt32(this.TextBox_MemoryAddress.Text);
            // Addresses from 0 to OTPSize - 1 pass. Any other value stops here with a message, and
            // nothing is sent.
            if ((address > RunningDevice.Sensor.ASIC.OTPSize-1) | (address < 0))
            {
                MessageBox.Show("Error : address value should be comprised between 0 and 82 for SINA and 0 and 60 for SARA", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }
            else if (address == 0)
            {
                // Address 0 goes out as -1, the same substitution as in the write handler and the
                // trimming-file parse.
                address = -1;
            }
            Int64 data = 0;

            // The SR choice reads with SPICMD_sensorReadSR, and any other choice reads with
            // SPICMD_sensorReadMTP. Both send the same address and parse one reply line.
            if (RadioButton_SR.Checked == true)
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine(Convert.ToString(address));
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    data = Convert.ToInt64(SerialPort_Arduino.ReadLine());
                }
                catch (Exception error)
                {

                    // On failure data stays 0, so after the message the box shows 0.
                    MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                try
                {
                    SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadMTP);
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    SerialPort_Arduino.WriteLine(Convert.ToString(address));
                    Thread.Sleep(Constants.TRANSFERT_USB);
                    data = Convert.ToInt64(SerialPort_Arduino.ReadLine());
                }
                catch (Exception error)
                {

                    MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            int msb = flatTrackBar2.Value;
            int lsb = flatTrackBar1.Value;

            // Keeps bits 0 to msb, then shifts out the lsb lower bits. Example: msb 11, lsb 4 and
            // data 0x12345678 give the mask 2^12 - 1 = 0xFFF and the value 0x678, and the shift
            // gives 0x67 = 103. Math.Pow works in double, which is exact for these powers of two.
            Int64 mask_opti = (Int64)Math.Pow(2, msb + 1) - 1;
            data &= mask_opti;
            data = data >> lsb;

            // The result is shown unsigned and right-aligned to bit 0, so it can be edited and
            // written back with the same track-bar settings.
            TextBox_MemoryData.Text = data.ToString();

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the number in TextBox_MemoryData into the LSB..MSB bit field of one SR register.
        /// The register is read first so its other bits are kept.
        /// </summary>
        private void Button_MemoryWrite_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // Empty boxes default to 0, and the 0 is written back into the box.
            if (String.IsNullOrEmpty(TextBox_MemoryAddress.Text))
            {
                TextBox_MemoryAddress.Text = "0";
            }
            if (String.IsNullOrEmpty(TextBox_MemoryData.Text))
            {
                TextBox_MemoryData.Text = "0";
            }

            Int64 address = 0;
            // Both values parse as unsigned 32-bit. Negative or non-numeric text throws here,
            // before anything is sent.
            address = Convert.ToUInt32(this.TextBox_MemoryAddress.Text);
            Int64 data_uint = 0;
            data_uint = Convert.ToUInt32(this.TextBox_MemoryData.Text);
            Int64 registerValue = 0;

            // The range check runs before the LSB/MSB check, and address 0 becomes -1 only after
            // both have passed.
            if ((address > RunningDevice.Sensor.ASIC.OTPSize-1) | (address < 0))
            {
                MessageBox.Show("Error : address value should be comprised between 0 and 82 for SINA and 0 and 60 for SARA", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }
            if (flatTrackBar1.Value > flatTrackBar2.Value)
            {
                FlatErrorAlert("error", "LSB > MSB");
                Cursor = Cursors.Default;
                return;
            }
            else if (address == 0)
            {
                address = -1;
            }

            
            int msb = flatTrackBar2.Value;
            int lsb = flatTrackBar1.Value;




            try
            {
                // The read always uses the SR command, whichever memory choice is selected.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(Convert.ToString(address));
                Thread.Sleep(Constants.TRANSFERT_USB);
                // The register's current value is needed so the bits outside the field can be put
                // back unchanged.
                registerValue = Convert.ToInt64(SerialPort_Arduino.ReadLine());

                // Builds a mask with bits msb down to lsb cleared and every other bit of the low
                // 32 set. Example: msb 11, lsb 4 gives 0xFFFFFFFF - (2^12 - 1) = 0xFFFFF000, plus
                // 2^4 - 1, which gives 0xFFFFF00F. ANDing with it clears bits 4 to 11 of the
                // register.
                Int64 mask_opti = 0xFFFFFFFF;

                mask_opti = mask_opti - ((long)Math.Pow(2, msb + 1) - 1);
                mask_opti = mask_opti + (long)Math.Pow(2, lsb + 0) - 1;

                registerValue &= mask_opti;
                // Continuing the example, data 0xBC becomes 0xBC0 and fills the cleared bits 4 to
                // 11. Data bits that fall outside the field (0xFFFFFFFF - mask_opti) are dropped.
                data_uint = (data_uint << lsb) & (0xFFFFFFFF - mask_opti);
                // Merges the shifted field with the register's kept bits. From the example,
                // register 0x12345678 becomes 0x12345008, and ORing in 0xBC0 gives 0x12345BC8.
                data_uint = data_uint | registerValue;

                // The write goes to the same address that was just read, using the SR write
                // command.
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorWriteSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine(Convert.ToString(address));
                Thread.Sleep(Constants.TRANSFERT_USB);

                // A merged result of 0 is sent as -1, like address 0.
                if (data_uint == 0)
                {
                    data_uint = -1;
                }
                // Nothing is read back to confirm the write.
                SerialPort_Arduino.WriteLine(Convert.ToString(data_uint));
            }
            catch (Exception error)
            {

                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor = Cursors.Default;
                return;
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Refreshes the MSB label from the track bar's current value.
        /// </summary>
        private void flatTrackBar2_MouseMove(object sender, MouseEventArgs e)
        {
            label_MSB.Text = "MSB : " + flatTrackBar2.Value.ToString();
        }
        /// <summary>
        /// Refreshes the LSB label from the track bar's current value.
        /// </summary>
        private void flatTrackBar1_MouseMove(object sender, MouseEventArgs e)
        {
            label_LSB.Text = "LSB : " + flatTrackBar1.Value.ToString();
        }
        /// <summary>
        /// Lists the registers returned after one read-all command, one line each, numbered from 0.
        /// </summary>
        private void Button_SR_ReadAll_Click(object sender, EventArgs e)
        {
            // The box is cleared first, so after a failure it holds only the lines read before it.
            TextBox_All_SR.Text = "";

            try
            {
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadAllSR);

                Thread.Sleep(Constants.TRANSFERT_USB);

                {
                    int i = 0;
                    // This is a do-while, so at least one line is read even if OTPSize is 0 or
                    // less. Otherwise it reads OTPSize reply lines, numbered 0 to OTPSize - 1.
                    do
                    {
                        // Each entry is its index, a tab and the raw reply line, ending in "\r\n"
                        // so the text box shows one register per row.
                        TextBox_All_SR.Text = TextBox_All_SR.Text + i.ToString() + "\t" + SerialPort_Arduino.ReadLine() + "\r\n";
                        i++;
                    } while (i <= (RunningDevice.Sensor.ASIC.OTPSize - 1));
                }

            }
            catch (Exception error)
            {

                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Reads 8 raw bytes after the SPI command, not text lines. Each bit goes to its own label,
        /// and selected bits are then coloured.
        /// </summary>
        private void button_SPIRegister_Read_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                byte[] b = new byte[8];
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSPI);
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Each Read call asks for one byte into position i, so b[i] receives the i-th byte
                // from the port.
                for (int i=0; i<=7; i++)
                {
                    SerialPort_Arduino.Read(b,i,1);
                }

                // Label names follow label_b{bit}{byte}, so bits 7 down to 0 of b[0] go to
                // label_b70 through label_b00. Masking and then shifting leaves 0 or 1.
                label_b70.Text = Convert.ToString((Convert.ToByte(b[0] & 0b10000000))>>7);
                label_b60.Text = Convert.ToString((Convert.ToByte(b[0] & 0b1000000)) >> 6);
                label_b50.Text = Convert.ToString((Convert.ToByte(b[0] & 0b100000)) >> 5);
                label_b40.Text = Convert.ToString((Convert.ToByte(b[0] & 0b10000)) >> 4);
                label_b30.Text = Convert.ToString((Convert.ToByte(b[0] & 0b1000)) >> 3);
                label_b20.Text = Convert.ToString((Convert.ToByte(b[0] & 0b100)) >> 2);
                label_b10.Text = Convert.ToString((Convert.ToByte(b[0] & 0b10)) >> 1);
                label_b00.Text = Convert.ToString(Convert.ToByte(b[0] & 0b1));

                label_b71.Text = Convert.ToString((Convert.ToByte(b[1] & 0b10000000)) >> 7);
                label_b61.Text = Convert.ToString((Convert.ToByte(b[1] & 0b1000000)) >> 6);
                label_b51.Text = Convert.ToString((Convert.ToByte(b[1] & 0b100000)) >> 5);
                label_b41.Text = Convert.ToString((Convert.ToByte(b[1] & 0b10000)) >> 4);
                label_b31.Text = Convert.ToString((Convert.ToByte(b[1] & 0b1000)) >> 3);
                label_b21.Text = Convert.ToString((Convert.ToByte(b[1] & 0b100)) >> 2);
                label_b11.Text = Convert.ToString((Convert.ToByte(b[1] & 0b10)) >> 1);
                label_b01.Text = Convert.ToString(Convert.ToByte(b[1] & 0b1));

                label_b72.Text = Convert.ToString((Convert.ToByte(b[2] & 0b10000000)) >> 7);
                label_b62.Text = Convert.ToString((Convert.ToByte(b[2] & 0b1000000)) >> 6);
                label_b52.Text = Convert.ToString((Convert.ToByte(b[2] & 0b100000)) >> 5);
                label_b42.Text = Convert.ToString((Convert.ToByte(b[2] & 0b10000)) >> 4);
                label_b32.Text = Convert.ToString((Convert.ToByte(b[2] & 0b1000)) >> 3);
                label_b22.Text = Convert.ToString((Convert.ToByte(b[2] & 0b100)) >> 2);
                label_b12.Text = Convert.ToString((Convert.ToByte(b[2] & 0b10)) >> 1);
                label_b02.Text = Convert.ToString(Convert.ToByte(b[2] & 0b1));

                label_b73.Text = Convert.ToString((Convert.ToByte(b[3] & 0b10000000)) >> 7);
                label_b63.Text = Convert.ToString((Convert.ToByte(b[3] & 0b1000000)) >> 6);
                label_b53.Text = Convert.ToString((Convert.ToByte(b[3] & 0b100000)) >> 5);
                label_b43.Text = Convert.ToString((Convert.ToByte(b[3] & 0b10000)) >> 4);
                label_b33.Text = Convert.ToString((Convert.ToByte(b[3] & 0b1000)) >> 3);
                label_b23.Text = Convert.ToString((Convert.ToByte(b[3] & 0b100)) >> 2);
                label_b13.Text = Convert.ToString((Convert.ToByte(b[3] & 0b10)) >> 1);
                label_b03.Text = Convert.ToString(Convert.ToByte(b[3] & 0b1));

                label_b74.Text = Convert.ToString((Convert.ToByte(b[4] & 0b10000000)) >> 7);
                label_b64.Text = Convert.ToString((Convert.ToByte(b[4] & 0b1000000)) >> 6);
                label_b54.Text = Convert.ToString((Convert.ToByte(b[4] & 0b100000)) >> 5);
                label_b44.Text = Convert.ToString((Convert.ToByte(b[4] & 0b10000)) >> 4);
                label_b34.Text = Convert.ToString((Convert.ToByte(b[4] & 0b1000)) >> 3);
                label_b24.Text = Convert.ToString((Convert.ToByte(b[4] & 0b100)) >> 2);
                label_b14.Text = Convert.ToString((Convert.ToByte(b[4] & 0b10)) >> 1);
                label_b04.Text = Convert.ToString(Convert.ToByte(b[4] & 0b1));

                label_b75.Text = Convert.ToString((Convert.ToByte(b[5] & 0b10000000)) >> 7);
                label_b65.Text = Convert.ToString((Convert.ToByte(b[5] & 0b1000000)) >> 6);
                label_b55.Text = Convert.ToString((Convert.ToByte(b[5] & 0b100000)) >> 5);
                label_b45.Text = Convert.ToString((Convert.ToByte(b[5] & 0b10000)) >> 4);
                label_b35.Text = Convert.ToString((Convert.ToByte(b[5] & 0b1000)) >> 3);
                label_b25.Text = Convert.ToString((Convert.ToByte(b[5] & 0b100)) >> 2);
                label_b15.Text = Convert.ToString((Convert.ToByte(b[5] & 0b10)) >> 1);
                label_b05.Text = Convert.ToString(Convert.ToByte(b[5] & 0b1));

                label_b76.Text = Convert.ToString((Convert.ToByte(b[6] & 0b10000000)) >> 7);
                label_b66.Text = Convert.ToString((Convert.ToByte(b[6] & 0b1000000)) >> 6);
                label_b56.Text = Convert.ToString((Convert.ToByte(b[6] & 0b100000)) >> 5);
                label_b46.Text = Convert.ToString((Convert.ToByte(b[6] & 0b10000)) >> 4);
                label_b36.Text = Convert.ToString((Convert.ToByte(b[6] & 0b1000)) >> 3);
                label_b26.Text = Convert.ToString((Convert.ToByte(b[6] & 0b100)) >> 2);
                label_b16.Text = Convert.ToString((Convert.ToByte(b[6] & 0b10)) >> 1);
                label_b06.Text = Convert.ToString(Convert.ToByte(b[6] & 0b1));

                label_b77.Text = Convert.ToString((Convert.ToByte(b[7] & 0b10000000)) >> 7);
                label_b67.Text = Convert.ToString((Convert.ToByte(b[7] & 0b1000000)) >> 6);
                label_b57.Text = Convert.ToString((Convert.ToByte(b[7] & 0b100000)) >> 5);
                label_b47.Text = Convert.ToString((Convert.ToByte(b[7] & 0b10000)) >> 4);
                label_b37.Text = Convert.ToString((Convert.ToByte(b[7] & 0b1000)) >> 3);
                label_b27.Text = Convert.ToString((Convert.ToByte(b[7] & 0b100)) >> 2);
                label_b17.Text = Convert.ToString((Convert.ToByte(b[7] & 0b10)) >> 1);
                label_b07.Text = Convert.ToString(Convert.ToByte(b[7] & 0b1));

                // Each checked bit is red at one value and blue at the other, and which value is
                // red differs per bit. Only bit 7 of byte 0, bits 6 to 0 of byte 3 and all bits of
                // bytes 6 and 7 are coloured. Other labels keep their existing colour.
                if (label_b70.Text =="0")
                {
                    label_b70.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b70.ForeColor = Constants.COLOR_BLUE;
                }

                // In byte 3, bits 6, 5, 4 and 1 are red when 1, and bits 3, 2 and 0 are red when
                // 0.
                if (label_b63.Text == "1")
                {
                    label_b63.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b63.ForeColor = Constants.COLOR_BLUE;
                }

                if (label_b53.Text == "1")
                {
                    label_b53.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b53.ForeColor = Constants.COLOR_BLUE;
                }

                if (label_b43.Text == "1")
                {
                    label_b43.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b43.ForeColor = Constants.COLOR_BLUE;
                }

                if (label_b33.Text == "0")
                {
                    label_b33.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b33.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b23.Text == "0")
                {
                    label_b23.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b23.ForeColor = Constants.COLOR_BLUE;
                }

                if (label_b13.Text == "1")
                {
                    label_b13.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b13.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b03.Text == "0")
                {
                    label_b03.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b03.ForeColor = Constants.COLOR_BLUE;
                }
                // In byte 6, bits 6, 4, 1 and 0 are red when 1, and bits 7, 5, 3 and 2 are red
                // when 0.
                if (label_b76.Text == "0")
                {
                    label_b76.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b76.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b66.Text == "1")
                {
                    label_b66.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b66.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b56.Text == "0")
                {
                    label_b56.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b56.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b46.Text == "1")
                {
                    label_b46.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b46.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b36.Text == "0")
                {
                    label_b36.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b36.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b26.Text == "0")
                {
                    label_b26.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b26.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b16.Text == "1")
                {
                    label_b16.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b16.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b06.Text == "1")
                {
                    label_b06.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b06.ForeColor = Constants.COLOR_BLUE;
                }
                // Every bit of byte 7 is red when 1.
                if (label_b77.Text == "1")
                {
                    label_b77.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b77.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b67.Text == "1")
                {
                    label_b67.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b67.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b57.Text == "1")
                {
                    label_b57.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b57.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b47.Text == "1")
                {
                    label_b47.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b47.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b37.Text == "1")
                {
                    label_b37.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b37.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b27.Text == "1")
                {
                    label_b27.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b27.ForeColor = Constants.COLOR_BLUE;
                }
                 if (label_b17.Text == "1")
                {
                    label_b17.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b17.ForeColor = Constants.COLOR_BLUE;
                }
                if (label_b07.Text == "1")
                {
                    label_b07.ForeColor = Constants.COLOR_RED;
                }
                else
                {
                    label_b07.ForeColor = Constants.COLOR_BLUE;
                }




            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Reads trim fields from registers 19, 18 and 11 and shows three derived values in the
        /// Drive labels. Each field uses its own read transaction, so register 18 is read three
        /// times.
        /// </summary>
        private void buttonReadDrive_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // These initial values are overwritten by the reads below.
                UInt64 trim_c2vgain = 0xE0000000;
                UInt64 trim_highadcgain = 0x78000;
                Double C2V_Drive = 0.0F;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("19");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Bits 15 to 18 of register 19 give trim_highadcgain (0 to 15). Bits 29 to 31 of
                // register 18 below give trim_c2vgain (0 to 7).
                trim_highadcgain = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x78000)>>15;

                 SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("18");
                Thread.Sleep(Constants.TRANSFERT_USB);
                trim_c2vgain = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0xE0000000) >> 29;
               
                //110.*(1.+trim_c2vdrivegain)/(9.*(1.+trim_highadcdrivegain))
                C2V_Drive = 1.1 * 100 * (1 + trim_c2vgain) / (9 * (1 + trim_highadcgain));
                // Example: trim_c2vgain 3 and trim_highadcgain 1 give 110 * 4 / (9 * 2) = 24.44
                // after rounding to two places. The divisor is at least 9, so it is never zero.
                label_DriveC2VGain.Text = "C2V Gain : " + Convert.ToString(Math.Round(C2V_Drive, 2)) + " V/pF ";


                Double ADCOFFSET_Drive = 0.0F;
                UInt64 trim_HighAdcLowDrive = 0x3FFF;
                UInt64 trim_LowAdcLowDrive= 0x4000;

                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("18");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Bits 0 to 12 and bits 13 to 25 of register 18 are two 13-bit fields, each read
                // in a separate transaction.
                trim_LowAdcLowDrive = Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x1FFF;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("18");
                Thread.Sleep(Constants.TRANSFERT_USB);
                trim_HighAdcLowDrive = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x3FFE000) >>13;

                // Both fields are cast to long before subtracting, so the offset can be negative.
                // Example: low 100 and high 120 give (100 - 120) * 1.5 = -30 fF.
                ADCOFFSET_Drive = ((long)trim_LowAdcLowDrive - (long)trim_HighAdcLowDrive) * 1.5;
                label_DriveADCOffset.Text = "ADC Offset : " + Convert.ToString(Math.Round(ADCOFFSET_Drive, 2)) + " fF";



                Double ADCGAIN_Drive = 0.0F;
                Int64 trim_adcmatching = 0x3FF;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("11");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Takes the low 20 bits of register 11. The value is converted to double before
                // dividing by 0x800 (2048), so the ratio is not truncated: 2048 shows 100 % and
                // 3072 shows 150 %.
                trim_adcmatching = Convert.ToInt64(SerialPort_Arduino.ReadLine()) & 0xFFFFF;

                ADCGAIN_Drive = Convert.ToDouble(trim_adcmatching)/ 0x800*100;


                // The gain is rounded to one decimal place, and the C2V gain and offset to two.
                label_DriveADCGain.Text = "ADC Gain : " + Convert.ToString(Math.Round(ADCGAIN_Drive, 1)) + " %";
            }
            catch (Exception error)
            {
              
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Performs the same three computations as buttonReadDrive_Click for the Sense labels, with
        /// fields taken from registers 19, 17 and 23.
        /// </summary>
        private void button_ReadSense_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                UInt64 trim_c2vgain = 0x00000070;
                UInt64 trim_highadcgain = 0x0000000F; 
                Double C2V_Sense = 0.0F;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("19");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Bits 0 to 3 of register 19 give trim_highadcgain, and bits 4 to 6 give
                // trim_c2vgain. This is the low part of the register whose bits 15 to 18 the drive
                // reading uses.
                trim_highadcgain = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x0000000F);

                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("19");
                Thread.Sleep(Constants.TRANSFERT_USB);
                trim_c2vgain = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x00000070) >> 4;

                //110.*(1.+trim_c2vgain)/(9.*(1.+trim_highadcgain))
                C2V_Sense = 1.1 * 100 * (1 + trim_c2vgain) / (9 * (1 + trim_highadcgain));
                // Uses the same formula and rounding as the drive C2V gain. Example: both fields
                // at 0 give 110 / 9 = 12.22.
                label_SenseC2VGain.Text = "C2V Gain : " + Convert.ToString(Math.Round(C2V_Sense, 2)) + " V/pF ";


                Double ADCOFFSET_Sense = 0.0F;
                UInt64 trim_HighAdcLowSense = 0x3FFF;
                UInt64 trim_LowAdcLowSense = 0x4000;

               

                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("17");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Register 17 holds the two 13-bit offset fields at the same bit positions that
                // register 18 uses for the drive values.
                trim_LowAdcLowSense = Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x1FFF;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("17");
                Thread.Sleep(Constants.TRANSFERT_USB);
                trim_HighAdcLowSense = (Convert.ToUInt64(SerialPort_Arduino.ReadLine()) & 0x3FFE000) >> 13;

                // The subtraction is done after casting to long, as in the drive offset, so a
                // larger high field gives a negative offset.
                ADCOFFSET_Sense = ((long)trim_LowAdcLowSense - (long)trim_HighAdcLowSense) * 1.5;
                label_SenseADCOffset.Text = "ADC Offset : " + Convert.ToString(Math.Round(ADCOFFSET_Sense, 2)) + " fF";



                Double ADCGAIN_Sense = 0.0F;
                Int64 trim_adcmatching = 0x3FF;
                SerialPort_Arduino.WriteLine(Constants.SPICMD_sensorReadSR);
                Thread.Sleep(Constants.TRANSFERT_USB);
                SerialPort_Arduino.WriteLine("23");
                Thread.Sleep(Constants.TRANSFERT_USB);
                // Takes the gain field from register 23, with the same 20-bit mask and scaling by
                // 2048 as register 11.
                trim_adcmatching = Convert.ToInt64(SerialPort_Arduino.ReadLine()) & 0xFFFFF;

                ADCGAIN_Sense = Convert.ToDouble(trim_adcmatching)/ 0x800*100;


                label_SenseADCGain.Text = "ADC Gain : " + Convert.ToString(Math.Round(ADCGAIN_Sense, 1)) + " %";
            }
            catch (Exception error)
            {

                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// When disposing is true, disposes the designer's component container if one exists, then
        /// lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    #endregion
}
