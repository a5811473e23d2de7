/*
 * Builds the fixed product catalogue in code: nine sensors in two series and three evaluation
 * boards. Each call creates fresh Sensor, ASIC and EVB objects, so lists from two calls share none
 * of them, though the filter arrays come from Constants and are the same in every call.
 */
using System.Collections.Generic;
using System.Linq;
using Evaluation_Tool.Sources_Files.Class;

namespace Evaluation_Tool.Sources_Files
{
    class Products_List
    {
        public static List<Sensor> InitInertialProducts()
        {
            List<Sensor> _sensorslist = new List<Sensor>();

            // Two ASIC instances serve the nine sensors: GYPRO2300 and GYPRO2300LD share the
            // first, the seven others the second, so within one list a change to an ASIC reaches
            // each sensor using it.
            ASIC asic1 = new ASIC("SARA_B", 61, 4096, 20, false);
            ASIC asic2 = new ASIC("SINA_A4", 83, 16384, 20, true);
            
            _sensorslist.Add(new Sensor("GYPRO® Series", "GYPRO2300", false, false, 500, -40, 85, asic1, 10000, Constants.FIR_GYPRO200Hz));
            _sensorslist.Add(new Sensor("GYPRO® Series", "GYPRO2300LD", false, false, 500, -40, 85, asic1, 10000, Constants.FIR_GYPRO1000Hz));
            
            _sensorslist.Add(new Sensor("GYPRO® Series", "GYPRO3300", false, false, 500, -40, 85, asic2, 10000, Constants.FIR_GYPRO1000Hz));
            _sensorslist.Add(new Sensor("GYPRO® Series", "GYPRO4300", false, false, 500, -40, 85, asic2, 10000, Constants.FIR_GYPRO1000Hz));
            _sensorslist.Add(new Sensor("GYPRO® Series", "GYPRO4050", false, false, 100, -40, 85, asic2, 100000, Constants.FIR_GYPRO1000Hz));

            _sensorslist.Add(new Sensor("AXO® Series", "AXO315", true, true, 15, -40, 85, asic2, 500000, Constants.FIR_AXO1000Hz));
            _sensorslist.Add(new Sensor("AXO® Series", "AXO314", true, true, 14, -40, 85, asic2, 500000, Constants.FIR_AXO1000Hz));
            _sensorslist.Add(new Sensor("AXO® Series", "AXO305", true, true, 5, -40, 85, asic2, 1000000, Constants.FIR_AXO1000Hz));
            _sensorslist.Add(new Sensor("AXO® Series", "AXO301", true, true, 1, -40, 85, asic2, 1000000, Constants.FIR_AXO1000Hz));

            return _sensorslist;
        }

        public static List<EVB> InitEvbProducts()
        {
            // Only EVB 2.0 has its startup measure flag set false.
            return new List<EVB>()
            {
                new EVB("EVB 2.0", "20", false),
                new EVB("EVB 2.1", "21", true),
                new EVB("EVB 3.0", "30", true),
            };
        }

        public static List<string> GetProductsbySeries(string series)
        {
            // Rebuilds the whole catalogue, then keeps matching names in insertion order; for AXO®
            // Series this returns AXO315, AXO314, AXO305, AXO301.
            return InitInertialProducts().Where(s => s.Series == series).Select(sensor => sensor.Name).ToList();
        }
    }
}
