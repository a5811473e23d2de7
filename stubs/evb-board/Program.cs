// Stand-in for the evaluation board, written from the program's callers (src/Main*.cs) and
// shared/evb-board.md.
//
// Entry point. Usage:
//   mono evb-board.exe [--ready-file PATH] PRODUCT [EVBREF] [UID]
// PRODUCT is one of the nine names of Products_List.InitInertialProducts (its ASIC, OTP size and
// SF come from that entry), EVBREF one of 20, 21, 30 (default 30), UID any file-name-safe text
// (default PRODUCT-XXXXXXXX, derived from the product).
// The board talks over stdin/stdout as a raw byte stream; start.sh runs it under
//   socat pty,raw,echo=0,link=/dev/ttyACM0,mode=666 EXEC:"mono evb-board.exe ..."
// Once it listens it writes PATH (key=value lines: product, asic, ..., uid, pid), which start.sh
// waits for. Log lines go to stderr, never to the host.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Evaluation_Tool.Sources_Files;
using Evaluation_Tool.Sources_Files.Class;

namespace EvbBoard
{
    internal static class Program
    {
        // Constant input of the simulated sensor: °/s for a GYPRO, g for an AXO.
        private const double DefaultRate = 0.25;
        private const double DefaultAcceleration = 0.05;

        private static int Main(string[] args)
        {
            List<string> positional = args.ToList();
            string readyFile = null;
            if (positional.Count >= 2 && positional[0] == "--ready-file")
            {
                readyFile = positional[1];
                positional.RemoveRange(0, 2);
            }
            Sensor sensor = positional.Count >= 1 && positional.Count <= 3
                ? Products_List.InitInertialProducts().Find(s => s.Name == positional[0])
                : null;
            string evbRef = positional.Count > 1 ? positional[1] : "30";
            EVB evb = Products_List.InitEvbProducts().Find(b => b.RefVersion == evbRef);
            if (sensor == null || evb == null)
            {
                Console.Error.WriteLine("usage: mono evb-board.exe [--ready-file PATH] PRODUCT [EVBREF] [UID]  (PRODUCT: "
                    + string.Join(", ", Products_List.InitInertialProducts().Select(s => s.Name)) + "; EVBREF: 20, 21, 30)");
                return 2;
            }
            string uid = positional.Count > 2 ? positional[2] : Board.DefaultUid(sensor.Name);

            double input = sensor.IsAccelero ? DefaultAcceleration : DefaultRate;
            HostLink link = new HostLink(Console.OpenStandardInput(), Console.OpenStandardOutput());
            Board board = new Board(sensor, evb, uid, input, link, Log);
            link.Start();

            string asic = sensor.ASIC.isNewGen ? "SINA" : "SARA";
            string summary = "product=" + sensor.Name + " asic=" + asic + " asicname=" + sensor.ASIC.Name + " otpsize="
                + sensor.ASIC.OTPSize + " sf=" + sensor.SF + " evb=" + evb.RefVersion + " uid=" + uid
                + " pid=" + Process.GetCurrentProcess().Id;
            if (readyFile != null)
            {
                File.WriteAllText(readyFile, summary.Replace(' ', '\n') + "\n");
            }
            Log("ready: " + summary);

            board.Run();
            return 0;
        }

        private static void Log(string text)
        {
            Console.Error.WriteLine("evb-board: " + text);
        }
    }
}
