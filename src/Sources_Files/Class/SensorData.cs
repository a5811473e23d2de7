/*
 * Holds the values of one acquisition as public fields; the parameterless constructor sets all
 * four to zero, the same as their default values.
 */
namespace Evaluation_Tool.Sources_Files.Class
{
    class SensorData
    {
        // This object represents a single acquisition
        public double Output;
        public double Temperature;
        public int SelfTest;
        public int N;

        public SensorData(double output, double temperature, int selftest, int n)
        {
            Output = output;
            Temperature = temperature;
            SelfTest = selftest;
            N = n;
        }

        public SensorData()
        {
            Output = 0;
            Temperature = 0;
            SelfTest = 0;
            N = 0;
        }
    }
}
