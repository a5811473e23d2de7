/*
 * Checks behaviour outside the register panels with the shared window: the chart switch on the
 * settings panel, the About dialog, and the question asked when the window closes during an
 * acquisition. Each acquisition test changes a setting or starts a run, then restores the setting
 * or waits for the run to stop, so the other tests find the window as before. Dialogs are reached
 * by posting the call that opens them and waiting on it after the dialog is answered or closed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class SettingsTests : IClassFixture<Sina>
    {
        private readonly Session s;

        public SettingsTests(Sina board)
        {
            s = board.S;
        }

        private bool Busy()
        {
            // True while the acquisition worker runs; the close test waits on it both for the
            // start and for the stop.
            return s.Get<BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy;
        }

        [Fact]
        public void ChartSwitchStopsChartingTheReading()
        {
            // The track bar is fetched once so that the switch-off and the restoring click in
            // finally act on the same control.
            FlatUI.FlatTrackBar chartSwitch = Ui.Run(() => s.Get<FlatUI.FlatTrackBar>("ftb_ChartEnable"));
            Action click = () => Priv.RaiseClick(chartSwitch);
            Ui.Run(() =>
            {
                s.Click("main_button7");
                click();
                // After one click the switch is off (0); it is 1 again at the end.
                Assert.Equal(0, chartSwitch.Value);
                s.Click("main_button1");
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 1;
            });
            try
            {
                s.Acquire("btn_ReadingOutput");
                Ui.Run(() =>
                {
                    // With charting off the series stays empty, yet the progress label still
                    // reaches 100 %.
                    Assert.Empty(s.Values("chart_ReadingOutput", "Rate"));
                    Assert.Equal("100 %", s.Label("lbl_ProgressReading"));
                });
            }
            finally
            {
                Ui.Run(() => click());
            }
            Ui.Run(() => Assert.Equal(1, chartSwitch.Value));
        }

        [Fact]
        public void AboutShowsTheVersionsAndCloses()
        {
            // Posted rather than run, so the test can find and close the dialog; the posted call
            // is waited on only after cmdClose is clicked.
            IAsyncResult posted = Ui.Post(() => s.Click("main_button8"));
            Ui.Until(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "AboutLantelix" && f.Visible), 20, "the About dialog");
            Ui.Run(() =>
            {
                Form about = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "AboutLantelix");
                // The version line uses the first five characters of the product version.
                Assert.Equal("Software version : " + Application.ProductVersion.Substring(0, 5) + "\r\nAssociated firmware : 24", Priv.Get<Label>(about, "lblVersion").Text);
                Assert.Contains("support@vendor.example", Priv.Get<Label>(about, "lblSupport").Text);
                Priv.Get<Button>(about, "cmdClose").PerformClick();
            });
            Ui.Wait(posted);
            // The main window must be enabled again once the dialog has closed.
            Ui.Run(() => Assert.True(s.Main.Enabled));
        }

        [Fact]
        public void ClosingDuringAnAcquisitionAsksFirst()
        {
            Ui.Run(() =>
            {
                s.Click("main_button1");
                // A 30 s acquisition is still running while the close is tried.
                s.Get<FlatUI.FlatNumeric>("nud_ReadingAcqTime").Value = 30;
                s.Click("btn_ReadingOutput");
            });
            Ui.Until(() => Busy(), 10, "the acquisition");

            // No: the window stays and the acquisition goes on.
            IAsyncResult posted = Ui.Post(() => s.Main.Close());
            // The No answer must leave the window visible and the worker busy.
            Assert.Equal("An acquisition is in progress, do you really want close the application ?", Ui.Answer("MessageBoxForm", "No"));
            Ui.Wait(posted);
            Ui.Run(() => Assert.True(s.Main.Visible && Busy()));

            // Yes: the acquisition is stopped and the close goes ahead. The handler is called
            // as the closing form calls it, so that the shared window stays for the other tests.
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, true);
            posted = Ui.Post(() => Priv.Call(s.Main, "FormMain_FormClosing", s.Main, closing));
            Ui.Answer("MessageBoxForm", "Yes");
            Ui.Wait(posted);
            // Cancel started as true, so false here shows the handler let the close go ahead after
            // Yes.
            Assert.False(closing.Cancel);
            Ui.Until(() => !Busy(), 10, "the acquisition to stop");

            // With nothing running, closing asks nothing.
            closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Ui.Run(() => Priv.Call(s.Main, "FormMain_FormClosing", s.Main, closing));
            Assert.False(closing.Cancel);
        }
    }
}
