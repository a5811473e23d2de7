/*
 * Holds five values of one ASIC model, all given to the constructor and all writable through
 * properties. The catalogue creates just two instances, SARA_B with isnewgen false and SINA_A4
 * with it true, and hands each to several sensors, so a setter call on one is seen by every sensor
 * holding it.
 */
namespace Evaluation_Tool.Sources_Files.Class
{
    class ASIC
    {
        // ASIC Class contains all caracteristics of each ASIC model.
        private string m_name;
        private int m_otpsize;
        private int m_temprange;
        private int m_tempsf;
        private bool m_isnewgen;

        public ASIC(string name, int otpsize, int temprange, int tempsf, bool isnewgen)
        {
            m_name = name;
            m_otpsize = otpsize;
            m_temprange = temprange;
            m_tempsf = tempsf;
            m_isnewgen = isnewgen;
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public int OTPSize
        {
            get { return m_otpsize; }
            set { m_otpsize = value; }
        }
        public int TempRange
        {
            get { return m_temprange; }
            set { m_temprange = value; }
        }
        public int TempSF
        {
            get { return m_tempsf; }
            set { m_tempsf = value; }
        }
        public bool isNewGen
        {
            get { return m_isnewgen; }
            set { m_isnewgen = value; }
        }
    }
}
