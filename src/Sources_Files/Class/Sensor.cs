/*
 * Describes one catalogue product: its series and name, two flags, an inertial range, a
 * temperature window, the ASIC it uses, an integer scale value and a FIR coefficient table. All
 * values come through the constructor and every property can be reassigned later. The ASIC and
 * filter are held as references, so each is shared with any other sensor built from the same
 * object.
 */
namespace Evaluation_Tool.Sources_Files.Class
{
    class Sensor
    {
        // Sensor class contains all caracteristics of sensor
        private string m_name;
        private bool m_isaccelero;
        private bool m_deriv;
        private double m_inrange;
        private double m_tempmin;
        private double m_tempmax;
        /// <summary>
        /// Shared with other sensors of the same catalogue list; a setter call on it shows in all
        /// of them.
        /// </summary>
        private ASIC m_asic;
        private int m_sf;
        private double[] m_firfilter;
        private string _series;
        /// <summary>
        /// Argument order differs from field order, with series first, then name. The catalogue
        /// sets isaccelero and deriv both true for AXO sensors and both false for GYPRO sensors.
        /// </summary>
        public Sensor(string series, string name, bool isaccelero, bool deriv, double inrange, double tempmin, double tempmax, ASIC asic, int sf, double[] filter)
        {
            _series = series;
            m_name = name;
            m_isaccelero = isaccelero;
            m_deriv = deriv;
            m_inrange = inrange;
            m_tempmin = tempmin;
            m_tempmax = tempmax;
            m_asic = asic;
            m_sf = sf;
            m_firfilter = filter;
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public bool IsAccelero
        {
            get { return m_isaccelero; }
            set { m_isaccelero = value; }
        }
        public bool IsDeriv
        {
            get { return m_deriv; }
            set { m_deriv = value; }
        }
        public double InertialRange
        {
            get { return m_inrange; }
            set { m_inrange = value; }
        }
        public double TempMin
        {
            get { return m_tempmin; }
            set { m_tempmin = value; }
        }
        public double TempMax
        {
            get { return m_tempmax; }
            set { m_tempmax = value; }
        }
        public ASIC ASIC
        {
            get { return m_asic; }
            set { m_asic = value; }
        }
        public int SF
        {
            get { return m_sf; }
            set { m_sf = value; }
        }
        public double[] Filter
        {
            get { return m_firfilter; }
            set { m_firfilter = value; }
        }

        /// <summary>
        /// Compared by exact, case-sensitive equality when the catalogue is filtered, so the ® sign
        /// must match too.
        /// </summary>
        public string Series { get => _series; set => _series = value; }
    }
}
