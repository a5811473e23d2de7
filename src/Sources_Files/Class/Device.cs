using System.ComponentModel.Design;

namespace Evaluation_Tool.Sources_Files.Class
{
    class Device
    {
        // A device is a gathering of our different hardware
        // It has an ASIC, an EVB version and/or a Sensor (product)
        // Prefer to separate them due to the complex ecosystem.
        private Sensor m_sensor;
        private EVB m_evb;
      
        private string m_uid;

        // Compensation tags of the device
        private bool m_outputcompensated;
        private bool m_tempcalibrated;

        /// <summary>
        /// All arguments are stored as given, with no null check.
        /// </summary>
        public Device(Sensor sensor, EVB evb, string uid, bool outputcompensated, bool tempcalibrated)
        {
            m_sensor = sensor;
            m_evb = evb;
            m_uid = uid;
            m_outputcompensated = outputcompensated;
            m_tempcalibrated = tempcalibrated;
        }

        public Sensor Sensor
        {
            get { return m_sensor; }
            set { m_sensor = value; }
        }

        public EVB Evb
        {
            get { return m_evb; }
            set { m_evb = value; }
        }

        public string Uid
        {
            get { return m_uid; }
            set { m_uid = value; }
        }
        public bool OutputComp
        {
            get { return m_outputcompensated; }
            set { m_outputcompensated = value; }
        }

        public bool TempCal
        {
            get { return m_tempcalibrated; }
            set { m_tempcalibrated = value; }
        }
    }
}
