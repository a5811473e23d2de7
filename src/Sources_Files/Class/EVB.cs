/*
 * Holds one evaluation board's name, a short version string and a startup measurement flag, all
 * set by the constructor and writable later; the catalogue pairs, for example, EVB 2.1 with
 * version "21" and the flag true.
 */
namespace Evaluation_Tool.Sources_Files.Class
{
    class EVB
    {
        private string m_name;
        private string m_refvers;
        private bool m_startup;

        public EVB(string name, string refvers, bool startup)
        {
            m_name = name;
            m_refvers = refvers;
            m_startup = startup;
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string RefVersion
        {
            get { return m_refvers; }
            set { m_refvers = value; }
        }
        public bool StartupMeasureEnabled
        {
            get { return m_startup; }
            set { m_startup = value; }
        }
    }
}
