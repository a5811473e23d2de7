using System.Windows.Forms;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class ConnectionTests
    {
        private static readonly string[] SinaPanels = { "Panel_SR1_SINA", "Panel_SR2_SINA", "Panel_MTP_Misc_SINA", "Panel_MTP_Slots_SINA", "Panel_MTP_Cal_SINA", "Panel_MTP_Comp_SINA" };

        private static void AssertGeneration(Session s, bool sina)
        {
            foreach (string panel in SinaPanels)
            {
                // A panel shows only while its menu panel does.
                s.Click(panel.Contains("MTP") ? "main_button3" : "main_button2");
                Assert.Equal(sina, s.Get<Panel>(panel).Visible);
                Assert.Equal(!sina, s.Get<Panel>(panel.Replace("_SINA", "_SARA")).Visible);
            }
        }

        [Fact]
        public void DetectedBoardConnectsShowsTheDeviceAndDisconnects()
        {
            using (Session s = new Session("GYPRO3300", "21"))
            {
                Ui.Run(() =>
                {
                    Assert.Equal("usb-Arduino LLC Arduino M0 UID0123-if00\r\nEVB 2.1\r\nGYPRO® Series / GYPRO3300 : UID0123\r\nConnected !", s.Label("lbl_Power"));
                    AssertGeneration(s, true);
                    Assert.True(s.Get<Panel>("panel_main_2_SR").Enabled);

                    // Clicking the summary copies the UID.
                    Priv.RaiseClick(s.Get<Label>("lbl_Power"));
                    Assert.EndsWith("UID copied to the clipboard !", s.Label("lbl_Power"));
                    Assert.Equal("UID0123", Clipboard.GetText());

                    s.Click("Button_Power");
                    Assert.False(Priv.Get<bool>(s.Main, "Power"));
                    Assert.EndsWith("Disconnected !", s.Label("lbl_Power"));
                    Assert.False(s.Get<Panel>("panel_main_2_SR").Enabled);
                });
                // A second connection on the same port works as the first.
                Ui.Until(() => s.Label("lbl_Power").Contains("Ready to connect !"), 20, "the board to be detected again");
                s.Connect("GYPRO4300");
                Ui.Run(() => Assert.Contains("GYPRO® Series / GYPRO4300 : UID0123", s.Label("lbl_Power")));
            }
        }

        [Fact]
        public void SaraProductShowsTheSaraPanels()
        {
            using (Session s = new Session("GYPRO2300"))
            {
                Ui.Run(() =>
                {
                    Assert.Contains("EVB 3.0\r\nGYPRO® Series / GYPRO2300 : UID0123", s.Label("lbl_Power"));
                    AssertGeneration(s, false);
                });
            }
        }

        [Fact]
        public void ManualModeConnectsThroughThePickedPortAndRefusesNoPort()
        {
            using (Session s = new Session("AXO305", connect: false))
            {
                Ui.Run(() =>
                {
                    s.Click("main_button7");
                    s.Get<CheckBox>("cb_EnableSerial").Checked = true;
                    Assert.Equal("\r\nManual Mode", s.Label("lbl_Power"));

                    // Power with no port chosen is refused.
                    s.Click("Button_Power");
                    Assert.False(Priv.Get<bool>(s.Main, "Power"));
                    Assert.Equal("Error : No serial port selected.", s.Label("flatAlertBox_Main"));
                    Assert.True(s.Get<Control>("flatAlertBox_Main").Visible);

                    ComboBox ports = s.Get<ComboBox>("fcb_SerialPort");
                    Priv.Call(s.Main, "flatComboBox1_Click", ports, System.EventArgs.Empty);
                    ports.SelectedItem = "/dev/ttyACM0";
                    Assert.Equal(115200L, s.Get<FlatUI.FlatNumeric>("nud_Baudrate").Value);
                });
                s.Connect("AXO305");
                Ui.Run(() => Assert.Equal("Manual Serial Port - /dev/ttyACM0\r\nEVB 3.0\r\nAXO® Series / AXO305 : UID0123\r\nConnected !", s.Label("lbl_Power")));
            }
        }
    }
}
