using System.Windows.Forms;

namespace Evaluation_Tool
{
    /// <summary>
    /// Help window opened by button_help_Click and helpToolStripMenuItem_Click. It has no content
    /// of its own.
    /// </summary>
    public class OnlineHelp : Form
    {
        public OnlineHelp()
        {
            this.Name = "OnlineHelp";
            this.Text = "Online Help";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
