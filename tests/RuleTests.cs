using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evaluation_Tool.Sources_Files;
using Evaluation_Tool.Sources_Files.Class;
using Xunit;

namespace Evaluation_Tool.Tests
{
    /// <summary>
    /// The rules the jobs rest on, run through the form's own methods: the program's port opens
    /// one end of a bare pseudo-terminal pair, and the test writes the board's bytes at the other.
    /// </summary>
    public class RuleTests : IDisposable
    {
        private readonly string host = "/tmp/evt-host-" + Guid.NewGuid().ToString("N");
        private readonly string device;
        private readonly Process socat;
        private readonly Main main;
        private readonly FileStream board;

        public RuleTests()
        {
            device = host.Replace("host", "dev");
            socat = Process.Start("socat", $"pty,raw,echo=0,link={host} pty,raw,echo=0,link={device}");
            for (int i = 0; i < 100 && !(File.Exists(host) && File.Exists(device)); i++) Thread.Sleep(50);
            main = Ui.Run(() => new Main());
            Ui.Run(() =>
            {
                SerialPort port = Priv.Get<SerialPort>(main, "SerialPort_Arduino");
                port.PortName = host;
                port.Open();
            });
            board = new FileStream(device, FileMode.Open, FileAccess.Write);
        }

        public void Dispose()
        {
            board.Dispose();
            Ui.Run(() => Priv.Get<SerialPort>(main, "SerialPort_Arduino").Close());
            socat.Kill();
            socat.WaitForExit();
        }

        private void Use(string product, bool outputComp, bool tempCal)
        {
            Sensor sensor = Products_List.InitInertialProducts().Find(p => p.Name == product);
            Priv.Set(main, "RunningDevice", new Device(sensor, Products_List.InitEvbProducts()[2], "UID", outputComp, tempCal));
        }

        /// <summary>Sends one frame as the board packs it and decodes it with ReadSensorOutput.</summary>
        private SensorData Frame(int sample, int temperature, bool selfTest)
        {
            byte[] frame =
            {
                (byte)(0x80 | (sample >> 17 & 0x7F)), (byte)(sample >> 9), (byte)(sample >> 1),
                (byte)((sample & 1) << 7 | 0x0C | (selfTest ? 1 : 0)), (byte)(temperature >> 8), (byte)temperature,
            };
            board.Write(frame, 0, frame.Length);
            board.Flush();
            return Ui.Run(() => (SensorData)Priv.Call(main, "ReadSensorOutput"));
        }

        [Fact]
        public void FramesDecodeSignedOutputRawOrCompensatedAndTemperature()
        {
            Use("GYPRO3300", false, false);
            SensorData data = Frame(-1000, 6000, true);
            Assert.Equal(-1000, data.Output);
            Assert.Equal(6000, data.Temperature);
            Assert.Equal(1, data.SelfTest);
            Assert.Equal(8388607, Frame(8388607, 0, false).Output);
            Assert.Equal(-8388608, Frame(-8388608, 65535, false).Output);
            Assert.Equal(0, Frame(8388607, 0, false).SelfTest);

            // Compensated output is divided by SF; calibrated temperature is T / 20 - 273.15.
            Use("GYPRO3300", true, true);
            data = Frame(-2500, 6000, false);
            Assert.Equal(-0.25, data.Output, 10);
            Assert.Equal(26.85, data.Temperature, 10);
            Assert.Equal(1.5, Frame(15000, 6000, false).Output, 10);

            // The old generation sends its temperature word shifted by 2.
            Use("GYPRO2300", false, false);
            Assert.Equal(6000, Frame(1, 24000, false).Temperature);
            Use("GYPRO2300", false, true);
            Assert.Equal(26.85, Frame(1, 24003, false).Temperature, 10);
        }

        [Fact]
        public void FilterIsTheConvolutionOfTheLast25Outputs()
        {
            double[] taps = Constants.FIR_GYPRO1000Hz;
            double[] input = Enumerable.Range(0, 60).Select(i => Math.Sin(i / 3.0) * 100 + i).ToArray();
            for (int n = 0; n < input.Length; n++)
            {
                object[] args = { taps, new SensorData(input[n], 0, 0, 1), n };
                double y = Ui.Run(() => (double)main.GetType().GetMethod("DatasFiltering", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, args));
                double expected = Enumerable.Range(0, 25).Where(k => n - k >= 0).Sum(k => taps[k] * input[n - k]);
                Assert.Equal(expected, y, 9);
            }
        }

        /// <summary>Runs the start-up analysis of RunWorkerCompleted on the given 3000 samples.</summary>
        private string StartupTime(Func<int, double> output)
        {
            Use("GYPRO3300", true, false);
            double[] outputs = Priv.Get<double[]>(main, "Outputs");
            for (int i = 0; i < 3000; i++) outputs[i] = output(i);
            Priv.Set(main, "IsSupTime", true);
            Priv.Set(main, "Power", true);
            Ui.Run(() => Priv.Call(main, "BackgroundWorker_GyproAcquisition_RunWorkerCompleted", main, new RunWorkerCompletedEventArgs(null, null, false)));
            return Ui.Run(() => Priv.Get<Label>(main, "lbl_Startuptime").Text);
        }

        [Fact]
        public void StartupTimeIsTheStartOfTheFirst100SettledSamples()
        {
            // Settled noise of ±1 from sample 1250 on, after a large transient.
            Assert.Equal("Startup Time :\r\n0.25 s", StartupTime(i => i < 1250 ? 500 - i * 0.1 : (i % 2 == 0 ? 1 : -1)));
            // A sample outside the band restarts the count of 100.
            Assert.Equal("Startup Time :\r\n0.3 s", StartupTime(i => i < 1250 ? 500 : i == 1299 ? 50 : (i % 2 == 0 ? 1 : -1)));
            // A flat output has no sample strictly inside a band of width 0.
            Assert.Equal("Startup Time :\r\n-1 s", StartupTime(i => 0));
        }
    }
}
