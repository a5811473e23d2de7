// Stand-in for the evaluation board, written from the program's callers (src/Main*.cs) and
// shared/evb-board.md.
//
// Board: the board's state and its command loop. The host sends one decimal command code per
// line and each argument on its own line; the board answers text lines ending CR LF (commands 1,
// 10 and 23 answer raw bytes), never echoes and never sends anything unprompted. Everything is
// answered from the state below.
//
// State and mapping (SARA = catalogue ASIC with isNewGen false, SINA = isNewGen true):
//  - sr[OTPSize]: the system registers (SARA 61, SINA 83 words), read/written by 18/19/20/21.
//  - nvm[OTPSize]: the OTP/MTP words, read by 22. At power-up they hold the factory trim and sr
//    is loaded from them, so both start equal.
//  - The temperature-compensation coefficients and the temperature-calibration gain/offset are
//    fields of system registers, one per word in the low bits (width as the host checks them):
//      SARA: SF2@40 (16 bits), B2@41 (16), B1@42 (30), B0@43 (30), SF1@44 (30), SF0@45 (30),
//            TMID@46 (20); gain@47 (12), offset@48 (12).
//      SINA: V0@60 (24), S0@61 (31), VTEMP0@62 (20), ANULL@63 (30), ASCALE@64 (30),
//            BNULL@65 (20), BSCALE@66 (21), CNULL@67 (20), CSCALE@68 (20), DNULL@69 (19),
//            DSCALE@70 (19); gain@71 (14), offset@72 (14).
//    None of these addresses is one the program reads by number (11, 17, 18, 19, 23, 25, 32) or
//    one the SARA trim-file burn writes itself (26, 27).
//      3  writes the coefficient fields in sr (the active coefficients); 4 reads them from sr.
//      6  writes gain/offset in sr; 7 reads them from sr.
//      12 writes the coefficient fields in sr and, if an MTP slot is free (mask not full), in
//         nvm at the same addresses, so 22 reads them back. With every slot used, nvm is left
//         as it is (the active coefficients still change).
//      13 writes gain/offset in sr and in nvm at the same addresses (the program never follows
//         13 with 14, so calibration programming takes no slot).
//      14 marks the next MTP slot used: mask = ((mask << 1) | 1) limited to 8 slots (SARA) or 5
//         (SINA), so after n programmings 11 reads 2^n - 1.
//      19 and 21 write sr only (an empty line in 19 leaves its register as it is); 18 and 20
//         read sr, 22 reads nvm.
//  - goutSelection / toutSelection: the last selector received with 2 / 5 (GOUT_SEL + 1,
//    TOUT_SEL + 1). Output is compensated for SARA when the selector is 1 (GOUT_SEL_0_SARA,
//    src/Main.Acquisition.cs:873-895) and for SINA when it is 2 (GOUT_SEL_1_SINA, src/Main.SystemRegister.cs:590-613),
//    which is what the program assumes when it divides by SF. Temperature is calibrated when
//    the selector is 2 for both ASICs.
//  - the analog self-test state (9 answers 1 while it passes; frames carry the same health in
//    byte 3 bit 0 once the sensor has started).
//
// Values arrive as decimal text and may exceed 32 bits: they are masked to 32 bits. A zero is
// sent as -1, stored as 0 (other negative numbers are taken modulo 2^32). The same holds for
// addresses, so address 0 arrives as -1. A command waits for each of its arguments (the host
// always sends them all). Frames and their scaling: SensorModel.cs.

using System;
using System.Diagnostics;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Threading;
using Evaluation_Tool.Sources_Files.Class;

namespace EvbBoard
{
    internal sealed class Board
    {
        public const int StartupFrames = 3000;
        // Sample of the start-up run at which the sensor is powered (the host searches from 1000).
        public const int StartupPowerOnSample = 1000;
        // The start-up transient: amplitude in noise standard deviations, decay time in samples.
        public const double StartupTransientSigmas = 2000.0;
        public const double StartupTransientTauSamples = 30.0;

        // Frame loops send at most this many frames at once when they fall behind the 1 ms clock.
        private const int MaxFramesPerBurst = 20;

        private readonly Sensor sensor;
        private readonly EVB evb;
        private readonly string uid;
        private readonly HostLink link;
        private readonly Action<string> log;
        private readonly bool isSina;
        private readonly int otpSize;
        private readonly uint[] sr;
        private readonly uint[] nvm;
        private readonly Field[] coefficients;
        private readonly Field calibrationGain;
        private readonly Field calibrationOffset;
        private readonly uint mtpFullMask;
        private readonly SensorModel model;
        private uint mtpMask;
        private int goutSelection;
        private int toutSelection;
        private bool analogSelfTestPasses = true;

        public Board(Sensor sensor, EVB evb, string uid, double input, HostLink link, Action<string> log)
        {
            this.sensor = sensor;
            this.evb = evb;
            this.uid = uid;
            this.link = link;
            this.log = log;
            isSina = sensor.ASIC.isNewGen;
            otpSize = sensor.ASIC.OTPSize;
            sr = new uint[otpSize];
            nvm = new uint[otpSize];

            if (isSina)
            {
                coefficients = new[]
                {
                    new Field("V0", 60, 24, 8437601),
                    new Field("S0", 61, 31, 1096807421),
                    new Field("VTEMP0", 62, 20, 481263),
                    new Field("ANULL", 63, 30, 536998874),
                    new Field("ASCALE", 64, 30, 541037196),
                    new Field("BNULL", 65, 20, 524713),
                    new Field("BSCALE", 66, 21, 1049311),
                    new Field("CNULL", 67, 20, 523989),
                    new Field("CSCALE", 68, 20, 524802),
                    new Field("DNULL", 69, 19, 262051),
                    new Field("DSCALE", 70, 19, 262377),
                };
                calibrationGain = new Field("GAIN", 71, 14, 8240);
                calibrationOffset = new Field("OFFSET", 72, 14, 5437);
                mtpFullMask = 0x1F;
                goutSelection = 2;
            }
            else
            {
                coefficients = new[]
                {
                    new Field("SF2", 40, 16, 1523),
                    new Field("B2", 41, 16, 40211),
                    new Field("B1", 42, 30, 536912345),
                    new Field("B0", 43, 30, 537001234),
                    new Field("SF1", 44, 30, 536854321),
                    new Field("SF0", 45, 30, 629145600),
                    new Field("TMID", 46, 20, 5963),
                };
                calibrationGain = new Field("GAIN", 47, 12, 2071);
                calibrationOffset = new Field("OFFSET", 48, 12, 1365);
                mtpFullMask = 0xFF;
                goutSelection = 1;
            }
            toutSelection = 1;

            ulong seed = Fnv1a64(uid + "/" + sensor.ASIC.Name);
            FillDefaultRegisters(seed);
            model = new SensorModel(sensor.SF, sensor.ASIC.TempSF, isSina, sensor.IsAccelero, input, (int)(seed & 0x7FFFFFFF));
        }

        public string Uid
        {
            get { return uid; }
        }

        public bool OutputCompensated
        {
            get { return isSina ? goutSelection == 2 : goutSelection == 1; }
        }

        public bool TemperatureCalibrated
        {
            get { return toutSelection == 2; }
        }

        /// <summary>
        /// Default UID: the product name and 8 hex digits derived from it, file-name safe.
        /// </summary>
        public static string DefaultUid(string product)
        {
            uint hash = (uint)(Fnv1a64(product) & 0xFFFFFFFF);
            return product + "-" + hash.ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the command loop until the link ends.
        /// </summary>
        public void Run()
        {
            string line;
            while ((line = link.Next()) != null)
            {
                Execute(line);
            }
        }

        private void Execute(string line)
        {
            string command = line.Trim();
            switch (command)
            {
                case "":
                    // A stray empty line is not a command.
                    break;
                case "24":
                    // Handshake: the firmware version the program expects.
                    Reply("24");
                    break;
                case "15":
                    Reply(uid);
                    break;
                case "17":
                    Reply(evb.RefVersion);
                    break;
                case "16":
                    Reply(sensor.Name);
                    break;
                case "1":
                    StreamFrames();
                    break;
                case "10":
                    StartupRun();
                    break;
                case "2":
                    goutSelection = ReadSelector("GOUT", goutSelection);
                    break;
                case "5":
                    toutSelection = ReadSelector("TOUT", toutSelection);
                    break;
                case "3":
                    WriteFields(coefficients, false);
                    break;
                case "4":
                    ReadFields(coefficients);
                    break;
                case "6":
                    WriteFields(new[] { calibrationGain, calibrationOffset }, false);
                    break;
                case "7":
                    ReadFields(new[] { calibrationGain, calibrationOffset });
                    break;
                case "9":
                    Reply(analogSelfTestPasses ? "1" : "0");
                    break;
                case "11":
                    Reply(mtpMask.ToString(CultureInfo.InvariantCulture));
                    break;
                case "12":
                    WriteFields(coefficients, true);
                    break;
                case "13":
                    WriteFields(new[] { calibrationGain, calibrationOffset }, true);
                    break;
                case "14":
                    mtpMask = ((mtpMask << 1) | 1) & mtpFullMask;
                    break;
                case "18":
                    ReadAllRegisters();
                    break;
                case "19":
                    WriteAllRegisters();
                    break;
                case "20":
                    ReadWord(sr, "SR");
                    break;
                case "21":
                    WriteRegister();
                    break;
                case "22":
                    ReadWord(nvm, "OTP/MTP");
                    break;
                case "23":
                    SpiDump();
                    break;
                default:
                    log("unknown command '" + command + "' ignored");
                    break;
            }
        }

        #region Commands

        private int ReadSelector(string name, int current)
        {
            string line = link.Next();
            uint? value = ParseValue(line);
            if (value == 1 || value == 2)
            {
                return (int)value.Value;
            }
            if (line != null)
            {
                log(name + " selector '" + line + "' ignored");
            }
            return current;
        }

        private void WriteFields(Field[] fields, bool program)
        {
            // Programming the compensation takes the next MTP slot (marked used by 14); with none
            // left only the active coefficients change.
            bool toNvm = program && (fields == coefficients ? mtpMask != mtpFullMask : true);
            if (program && !toNvm)
            {
                log("every MTP slot is used: coefficients not programmed");
            }
            foreach (Field field in fields)
            {
                string line = link.Next();
                if (line == null)
                {
                    return;
                }
                uint? value = ParseValue(line);
                if (value == null)
                {
                    continue;
                }
                field.Store(sr, value.Value);
                if (toNvm)
                {
                    field.Store(nvm, value.Value);
                }
            }
        }

        private void ReadFields(Field[] fields)
        {
            foreach (Field field in fields)
            {
                Reply(field.Load(sr).ToString(CultureInfo.InvariantCulture));
            }
        }

        private void ReadAllRegisters()
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < otpSize; i++)
            {
                text.Append(sr[i].ToString(CultureInfo.InvariantCulture)).Append("\r\n");
            }
            Send(Encoding.ASCII.GetBytes(text.ToString()));
        }

        private void WriteAllRegisters()
        {
            for (int i = 0; i < otpSize; i++)
            {
                string line = link.Next();
                if (line == null)
                {
                    return;
                }
                uint? value = ParseValue(line);
                if (value != null)
                {
                    sr[i] = value.Value;
                }
            }
        }

        private void ReadWord(uint[] words, string name)
        {
            string line = link.Next();
            if (line == null)
            {
                return;
            }
            int address = ParseAddress(line);
            if (address < 0)
            {
                log(name + " address '" + line + "' out of range, answered 0");
                Reply("0");
                return;
            }
            Reply(words[address].ToString(CultureInfo.InvariantCulture));
        }

        private void WriteRegister()
        {
            string addressLine = link.Next();
            if (addressLine == null)
            {
                return;
            }
            string valueLine = link.Next();
            if (valueLine == null)
            {
                return;
            }
            int address = ParseAddress(addressLine);
            uint? value = ParseValue(valueLine);
            if (address < 0 || value == null)
            {
                log("SR write '" + addressLine + "' = '" + valueLine + "' ignored");
                return;
            }
            sr[address] = value.Value;
        }

        /// <summary>
        /// Command 23: bytes 0-5 as a frame, byte 6 and 7 status at their healthy levels (byte 6
        /// bits 7, 5, 3, 2 at 1, the others at 0; byte 7 all 0).
        /// </summary>
        private void SpiDump()
        {
            byte[] dump = new byte[8];
            PackCurrentFrame(dump, 0, 0.0, analogSelfTestPasses);
            dump[6] = 0xAC;
            dump[7] = 0x00;
            Send(dump);
        }

        /// <summary>
        /// Command 1: frames about 1 ms apart until the host sends the next line. A "1" is the
        /// stop and is taken; any other line stops the stream too and is then run as a command.
        /// </summary>
        private void StreamFrames()
        {
            long sent = 0;
            Stopwatch clock = Stopwatch.StartNew();
            byte[] burst = new byte[6 * MaxFramesPerBurst];
            while (!link.HasLine && !link.IsFinished)
            {
                long due = (long)clock.Elapsed.TotalMilliseconds + 1 - sent;
                if (due > MaxFramesPerBurst)
                {
                    // Fallen behind (the host stopped reading): do not catch up with a flood.
                    sent += due - MaxFramesPerBurst;
                    due = MaxFramesPerBurst;
                }
                if (due > 0)
                {
                    for (int i = 0; i < due; i++)
                    {
                        PackCurrentFrame(burst, 6 * i, 0.0, analogSelfTestPasses);
                    }
                    Send(burst, 6 * (int)due);
                    sent += due;
                }
                Thread.Sleep(1);
            }
            string line = link.TakeLine();
            if (line != null && line.Trim() != "1")
            {
                Execute(line);
            }
        }

        /// <summary>
        /// Command 10: exactly 3000 frames about 1 ms apart, then silence. Sample i is i ms. The
        /// sensor is powered at sample 1000: before it the output is 0, from it the output starts
        /// with a transient of StartupTransientSigmas noise deviations decaying with a time
        /// constant of StartupTransientTauSamples, so the host's search from sample 1000 for 100
        /// samples inside mean ± 3σ of samples 2000..2999 finds about 0.25 s. The self-test flag
        /// is set once the transient is below one noise deviation. The host never writes during
        /// this run; a line arriving anyway ends it early and is run as a command.
        /// </summary>
        private void StartupRun()
        {
            int sent = 0;
            Stopwatch clock = Stopwatch.StartNew();
            byte[] burst = new byte[6 * MaxFramesPerBurst];
            double amplitude = StartupTransientSigmas * model.Noise;
            double settledSample = StartupPowerOnSample + StartupTransientTauSamples * Math.Log(StartupTransientSigmas);
            while (sent < StartupFrames)
            {
                if (link.HasLine || link.IsFinished)
                {
                    log("start-up run cut short at frame " + sent);
                    string line = link.TakeLine();
                    if (line != null)
                    {
                        Execute(line);
                    }
                    return;
                }
                int due = (int)Math.Min((long)clock.Elapsed.TotalMilliseconds + 1 - sent, StartupFrames - sent);
                due = Math.Min(due, MaxFramesPerBurst);
                for (int i = 0; i < due; i++)
                {
                    int sample = sent + i;
                    bool compensated = OutputCompensated;
                    double temperature = model.Temperature();
                    int value;
                    if (sample < StartupPowerOnSample)
                    {
                        value = 0;
                    }
                    else
                    {
                        double transient = amplitude * Math.Exp(-(sample - StartupPowerOnSample) / StartupTransientTauSamples);
                        value = model.Output(compensated, temperature, transient);
                    }
                    bool selfTest = analogSelfTestPasses && sample >= settledSample;
                    SensorModel.PackFrame(burst, 6 * i, value, model.TemperatureWord(TemperatureCalibrated, temperature), selfTest);
                }
                if (due > 0)
                {
                    Send(burst, 6 * due);
                    sent += due;
                }
                if (sent < StartupFrames)
                {
                    Thread.Sleep(1);
                }
            }
        }

        private void PackCurrentFrame(byte[] buffer, int offset, double extra, bool selfTest)
        {
            double temperature = model.Temperature();
            int value = model.Output(OutputCompensated, temperature, extra);
            SensorModel.PackFrame(buffer, offset, value, model.TemperatureWord(TemperatureCalibrated, temperature), selfTest);
        }

        #endregion

        #region Wire

        private void Reply(string text)
        {
            Send(Encoding.ASCII.GetBytes(text + "\r\n"));
        }

        private void Send(byte[] bytes)
        {
            Send(bytes, bytes.Length);
        }

        private void Send(byte[] bytes, int count)
        {
            link.Send(bytes, count);
        }

        /// <summary>
        /// Parses a decimal value: empty gives null (leave as is), -1 gives 0, anything else is
        /// taken modulo 2^32. Text that is not a number gives null.
        /// </summary>
        public static uint? ParseValue(string line)
        {
            if (line == null)
            {
                return null;
            }
            string text = line.Trim();
            if (text.Length == 0)
            {
                return null;
            }
            BigInteger value;
            if (!BigInteger.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }
            if (value == BigInteger.MinusOne)
            {
                return 0;
            }
            BigInteger modulus = BigInteger.One << 32;
            value %= modulus;
            if (value.Sign < 0)
            {
                value += modulus;
            }
            return (uint)value;
        }

        /// <summary>
        /// Parses an address (0 arrives as -1). Returns -1 when it is not a valid register address.
        /// </summary>
        private int ParseAddress(string line)
        {
            uint? value = ParseValue(line);
            if (value == null || value.Value >= (uint)otpSize)
            {
                return -1;
            }
            return (int)value.Value;
        }

        #endregion

        #region Defaults

        /// <summary>
        /// Fills sr with the part's trim (deterministic from the UID), sets the fields the program
        /// reads by address to realistic nonzero values and the coefficient/calibration words to
        /// their defaults, then copies the whole file into nvm (factory programming).
        /// </summary>
        private void FillDefaultRegisters(ulong seed)
        {
            ulong state = seed == 0 ? 0x9E3779B97F4A7C15UL : seed;
            Func<uint> next = () =>
            {
                state ^= state >> 12;
                state ^= state << 25;
                state ^= state >> 27;
                return (uint)((state * 0x2545F4914F6CDD1DUL) >> 32);
            };
            for (int i = 0; i < otpSize; i++)
            {
                sr[i] = next();
            }

            // 11 / 23: drive / sense ADC matching, bits 19..0, 2048 = 100 %.
            sr[11] = SetBits(sr[11], 0, 20, 2048 + next() % 101 - 50);
            sr[23] = SetBits(sr[23], 0, 20, 2048 + next() % 101 - 50);
            // 17 / 18: sense / drive ADC offsets, low ADC bits 12..0, high ADC bits 25..13
            // (1.5 fF per step of their difference).
            sr[17] = SetBits(SetBits(sr[17], 0, 13, 3000 + next() % 64), 13, 13, 3000 + next() % 64);
            sr[18] = SetBits(SetBits(sr[18], 0, 13, 3000 + next() % 64), 13, 13, 3000 + next() % 64);
            // 18 bits 31..29: drive C2V gain.
            sr[18] = SetBits(sr[18], 29, 3, 3);
            // 19: drive high-ADC gain bits 18..15, sense C2V gain bits 6..4, sense high-ADC gain
            // bits 3..0.
            sr[19] = SetBits(SetBits(SetBits(sr[19], 15, 4, 1), 4, 3, 2), 0, 4, 1);
            // Demodulation phase: SARA register 25 bits 31..26, SINA register 32 bits 27..22.
            uint phase = 20 + next() % 24;
            if (isSina)
            {
                sr[32] = SetBits(sr[32], 22, 6, phase);
            }
            else
            {
                sr[25] = SetBits(sr[25], 26, 6, phase);
            }

            foreach (Field field in coefficients)
            {
                sr[field.Address] = field.Default;
            }
            sr[calibrationGain.Address] = calibrationGain.Default;
            sr[calibrationOffset.Address] = calibrationOffset.Default;

            Array.Copy(sr, nvm, otpSize);
        }

        private static uint SetBits(uint word, int lsb, int width, uint value)
        {
            uint mask = (width >= 32 ? 0xFFFFFFFFu : ((1u << width) - 1)) << lsb;
            return (word & ~mask) | ((value << lsb) & mask);
        }

        private static ulong Fnv1a64(string text)
        {
            ulong hash = 14695981039346656037UL;
            foreach (char c in text)
            {
                hash ^= c;
                hash *= 1099511628211UL;
            }
            return hash;
        }

        #endregion

        /// <summary>
        /// A coefficient or calibration value: the low Width bits of register Address.
        /// </summary>
        private sealed class Field
        {
            public Field(string name, int address, int width, uint defaultValue)
            {
                Name = name;
                Address = address;
                Width = width;
                Mask = width >= 32 ? 0xFFFFFFFFu : (1u << width) - 1;
                Default = defaultValue & Mask;
            }

            public string Name { get; }
            public int Address { get; }
            public int Width { get; }
            public uint Mask { get; }
            public uint Default { get; }

            public uint Load(uint[] words)
            {
                return words[Address] & Mask;
            }

            public void Store(uint[] words, uint value)
            {
                words[Address] = (words[Address] & ~Mask) | (value & Mask);
            }
        }
    }
}
