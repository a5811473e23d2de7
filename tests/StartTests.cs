/*
 * Checks the main window at start-up and how it reacts to the ports it detects, each test on its
 * own new Main instance. The first shows the window, steps through the menu buttons and checks
 * which panel is visible after each click. The second feeds port lists straight into
 * Display_PortDetected and checks the power label, the chosen port and the baud rate.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsOnTheReadingPanelAndMenuSwitchesPanels()
        {
            Main main = Ui.Run(() => { Main m = new Main(); m.Show(); return m; });
            try
            {
                Ui.Run(() =>
                {
                    string[] panels = { "panel_main_1_reading", "panel_main_2_SR", "panel_main_3_MTP", "panel_main_4_others", "panel_main_5_compass_plane", "panel_main_6_developper", "panel_main_7_settings" };
                    foreach (string panel in panels)
                        Assert.Equal(panel == "panel_main_1_reading", Priv.Get<Panel>(main, panel).Visible);
                    // Before any connection, the reading and SR panels are disabled and the
                    // developer button is hidden.
                    Assert.False(Priv.Get<Panel>(main, "panel_main_1_reading").Enabled);
                    Assert.False(Priv.Get<Panel>(main, "panel_main_2_SR").Enabled);
                    Assert.False(Priv.Get<Button>(main, "main_button6").Visible);
                    Assert.Equal(new System.Drawing.Size(1280, 700), main.ClientSize);

                    // Ctrl+Alt+D in the support text box reveals the developer button.
                    Priv.Call(main, "TextBox_Debug_KeyDown", main, new KeyEventArgs(Keys.D | Keys.Control | Keys.Alt));
                    Assert.True(Priv.Get<Button>(main, "main_button6").Visible);

                    string[] buttons = { "main_button1", "main_button2", "main_button3", "main_button4", "main_button5", "main_button6", "main_button7" };
                    // Buttons are clicked from last to first, so the first click moves away from
                    // the reading panel that was visible at start; button i must show panel i
                    // only.
                    for (int i = buttons.Length - 1; i >= 0; i--)
                    {
                        Priv.Get<Button>(main, buttons[i]).PerformClick();
                        for (int p = 0; p < panels.Length; p++)
                            Assert.Equal(p == i, Priv.Get<Panel>(main, panels[p]).Visible);
                    }
                });
                // The port check runs on its timer thread every 2 s; the window must survive it.
                System.Threading.Thread.Sleep(3500);
                // After at least one check of the port timer, the label still reports no device
                // and the window is still usable.
                Ui.Run(() => Assert.Equal("\r\nNo device", Priv.Get<Label>(main, "lbl_Power").Text));
            }
            finally
            {
                // Only hidden, not disposed.
                Ui.Run(() => main.Hide());
            }
        }

        [Fact]
        public void DetectionOffersAListedBoardAndTheSummaryNeedsAConnection()
        {
            Main main = Ui.Run(() => new Main());
            Ui.Run(() =>
            {
                Label power = Priv.Get<Label>(main, "lbl_Power");
                // A board listed before another port is still offered.
                Priv.Call(main, "Display_PortDetected", new List<string> { "/dev/ttyACM0 - usb-Arduino LLC Arduino M0 42-if00", "/dev/ttyS0 - /dev/ttyS0" });
                // The label shows the text after " - " followed by "Ready to connect !", while the
                // text before it becomes the connected port.
                Assert.Equal("usb-Arduino LLC Arduino M0 42-if00\r\nReady to connect !", power.Text);
                Assert.Equal("/dev/ttyACM0", Priv.Get<string>(main, "ConnectedPortCom"));
                Assert.Equal(115200, Priv.Get<int>(main, "Baudrate"));
                // A list with no board clears the port and reverts the label.
                Priv.Call(main, "Display_PortDetected", new List<string> { "/dev/ttyS0 - /dev/ttyS0" });
                Assert.Equal("\r\nNo device", power.Text);
                Assert.Equal("", Priv.Get<string>(main, "ConnectedPortCom"));

                // Clicking the summary before any connection copies nothing.
                Priv.RaiseClick(power);
                Assert.Equal("\r\nNo device", power.Text);
            });
        }
    }
}
