// Stand-in for the device programmer a.exe that MainForm runs: there is no device here.
// It checks that the port exists, reads and checks the Intel HEX file it is given and
// reports what it would have written; nothing is sent to a device.
using System;
using System.IO;

namespace FecUpdater.Stubs
{
    static class Programmer
    {
        static int Main(string[] args)
        {
            if (args.Length < 3 || args[0] != "-d")
            {
                Console.Write("Usage: a -d <port> (-m <hex file> | -p <hex file> | -r)\n");
                return 1;
            }
            string port = args[1];
            if (!File.Exists(port))
            {
                Console.Write("Cannot open port " + port + "\n");
                return 2;
            }
            if (args[2] == "-r")
            {
                Console.Write("Device on " + port + " reset\n");
                return 0;
            }
            if ((args[2] != "-m" && args[2] != "-p") || args.Length < 4)
            {
                Console.Write("Unknown command " + args[2] + "\n");
                return 1;
            }
            string file = args[3];
            if (!File.Exists(file))
            {
                Console.Write("Cannot read " + file + "\n");
                return 3;
            }
            string[] lines = File.ReadAllLines(file);
            int count = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                byte[] record = ParseRecord(lines[i].Trim());
                if (record == null)
                {
                    Console.Write(file + ": bad record at line " + (i + 1) + "\n");
                    return 4;
                }
                if (record[3] == 0)
                    count += record[0];
            }
            Console.Write(file + ": " + count + " bytes written to " + port + "\n");
            return 0;
        }

        // A record is ':' and hex bytes: length, address (2), type, data, checksum; all bytes sum to 0.
        static byte[] ParseRecord(string line)
        {
            if (line.Length < 11 || line[0] != ':' || line.Length % 2 == 0)
                return null;
            byte[] record = new byte[(line.Length - 1) / 2];
            int sum = 0;
            for (int i = 0; i < record.Length; i++)
            {
                if (!byte.TryParse(line.Substring(1 + 2 * i, 2), System.Globalization.NumberStyles.HexNumber, null, out record[i]))
                    return null;
                sum += record[i];
            }
            if (record.Length != record[0] + 5 || (sum & 0xFF) != 0)
                return null;
            return record;
        }
    }
}
