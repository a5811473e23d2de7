/*
 * Drives the live-acquisition page through a test session and checks the integrated angle, the
 * rate and angle labels and the chart against the board's simulated input. Angle pulls the number
 * out of the integrated-value label, Toggle flips a track bar after clicking menu button 7, and
 * Busy reports whether the acquisition worker is still running. Each run is started with menu
 * button 5, waited on until the angle crosses a threshold, checked, and then ended by clicking
 * another menu button and waiting for the worker to go idle. The next run or session therefore
 * never starts while the previous acquisition is still busy.
 */
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{

    public class LiveTests
    {
        private static double Angle(Session s)
        {
            string text = s.Label("lbl_LiveInt");
            // The label reads like "Angle :\r\n2.9 °": the text after the newline is "2.9 °", and
            // splitting on the space leaves "2.9".
            return double.Parse(text.Substring(text.IndexOf('\n') + 1).Split(' ')[0]);
        }

        private static void Toggle(Session s, string trackBar)
        {
            Ui.Run(() =>
            {
                // The menu button is clicked inside the same run before the track bar is fetched,
                // so the bar is looked up only after its page is shown.
                s.Click("main_button7");
                FlatUI.FlatTrackBar bar = s.Get<FlatUI.FlatTrackBar>(trackBar);
                Priv.RaiseClick(bar);
            });
        }

        private static bool Busy(Session s)
        {
            return s.Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy;
        }

        [Fact]
        public void HeadingIntegratesTheRateAndAutoCalibrationZeroesIt()
        {
            using (Session s = new Session("GYPRO3300"))
            {
                // Auto-calibration off: the 0.25 °/s input integrates at the nominal rate.
                Toggle(s, "ftb_Autocalibration");
                // In a fresh session one toggle leaves the bar at 0, so the first run is made with
                // auto-calibration off.
                Ui.Run(() => Assert.Equal(0, s.Get<FlatUI.FlatTrackBar>("ftb_Autocalibration").Value));
                s.Click("main_button5");
                // At 0.25 °/s the angle passes 0.5 ° after about 2 s, well inside the 10 s limit.
                Ui.Until(() => Angle(s) >= 0.5, 10, "the angle to integrate");
                Ui.Run(() =>
                {
                    Assert.Equal("Heading", s.Get<GroupBox>("gb_LiveObject").Text);
                    Assert.Equal("Rate :\r\n0 °/s", s.Label("lbl_LiveOutput"));
                    Assert.InRange(s.Values("chart_LiveRate", "Series1")[0], 0.1, 0.4);
                    // Any other menu button stops the live acquisition.
                    s.Click("main_button4");
                });
                // The second run must not start until this worker is idle, or clicking button 5
                // would meet a busy acquisition.
                Ui.Until(() => !Busy(s), 10, "the live acquisition to stop");

                // Auto-calibration on: the first second's mean is taken off.
                Toggle(s, "ftb_Autocalibration");
                s.Click("main_button5");
                // A fixed 3 s wait lets the run get past its first second, where the mean is
                // measured, before anything is checked.
                System.Threading.Thread.Sleep(3000);
                Ui.Run(() =>
                {
                    Assert.True(Busy(s));
                    // With the 0.25 °/s mean taken off, the residual rate integrates to almost
                    // nothing, so the angle stays within ±0.1 °.
                    Assert.InRange(Angle(s), -0.1, 0.1);
                    Assert.InRange(s.Values("chart_LiveRate", "Series1")[0], -0.05, 0.05);
                    s.Click("main_button1");
                });
                Ui.Until(() => !Busy(s), 10, "the live acquisition to stop");
            }
        }

        [Fact]
        public void RollShowsTheTiltOfTheAcceleration()
        {
            using (Session s = new Session("AXO305"))
            {
                Toggle(s, "ftb_Autocalibration");
                s.Click("main_button5");
                // 0.05 g gives asin(0.05) = 2.87°, once the filter has settled.
                Ui.Until(() => Angle(s) >= 2.85, 10, "the angle");
                Ui.Run(() =>
                {
                    Assert.Equal("Roll", s.Get<GroupBox>("gb_LiveObject").Text);
                    // The 2.87 ° angle is shown to one decimal, so the label reads 2.9.
                    Assert.Equal("Angle :\r\n2.9 °", s.Label("lbl_LiveInt"));
                    // The 0.05 g input is shown to one decimal, so either "0" or "0.1" is
                    // accepted.
                    Assert.Matches(@"^Acceleration :\r\n0(\.1)? g$", s.Label("lbl_LiveOutput"));
                    s.Click("main_button1");
                });
                Ui.Until(() => !Busy(s), 10, "the live acquisition to stop");
            }
        }
    }
}
