// The device: boots the app on the Android host stand-in from its launcher and takes a person's gestures from standard input, one per line.
using System;
using System.IO;
using Android.Runtime;

namespace Device
{
    public static class Program
    {
        private const string Usage = "gestures: tap ID [N] | type ID TEXT | done ID | menu ID | back | dialog positive|negative|neutral|N | scan CODE | camera CODE | network on|off | wait MS | show | quit";

        public static int Main(string[] args)
        {
            string data = Path.Combine(Directory.GetCurrentDirectory(), ".data");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else if (args[i] == "--help" || args[i] == "-h")
                {
                    Console.WriteLine("usage: Device [--data DIR]");
                    Console.WriteLine(Usage);
                    return 0;
                }
            }

            Driver.Boot(data);
            Driver.StartLauncher();
            Console.Write(Driver.Screen());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit" || line == "exit")
                {
                    break;
                }
                try
                {
                    if (!Perform(line))
                    {
                        Console.WriteLine("! unknown gesture; " + Usage);
                        continue;
                    }
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                // Unlike a person on a real device, this driver waits for the app to go idle after
                // each gesture before reading the next one, and prints "(still busy)" when it does
                // not.
                if (!Driver.WaitIdle())
                {
                    Console.WriteLine("(still busy)");
                }
                Console.Write(Driver.Screen());
            }
            return 0;
        }

        private static bool Perform(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = parts[0].ToLowerInvariant();
            string first = parts.Length > 1 ? parts[1] : null;
            string rest = parts.Length > 2 ? parts[2] : null;
            switch (verb)
            {
                case "tap":
                    if (first == null)
                    {
                        return false;
                    }
                    if (rest != null && int.TryParse(rest, out var index))
                    {
                        Driver.Tap(first, index);
                    }
                    else
                    {
                        Driver.Tap(rest == null ? first : first + " " + rest);
                    }
                    return true;
                case "type":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.Type(first, rest ?? string.Empty);
                    return true;
                case "done":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.ImeDone(first);
                    return true;
                case "menu":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.Menu(rest == null ? first : first + " " + rest);
                    return true;
                case "back":
                    Driver.Back();
                    return true;
                case "dialog":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.DialogButton(rest == null ? first : first + " " + rest);
                    return true;
                case "scan":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.Scan(rest == null ? first : first + " " + rest);
                    return true;
                case "camera":
                    if (first == null)
                    {
                        return false;
                    }
                    Driver.Camera(rest == null ? first : first + " " + rest);
                    return true;
                case "network":
                    if (first != "on" && first != "off")
                    {
                        return false;
                    }
                    Driver.Network(first == "on");
                    return true;
                case "wait":
                    if (first == null || !int.TryParse(first, out var ms))
                    {
                        return false;
                    }
                    Driver.Wait(ms);
                    return true;
                case "show":
                    return true;
                default:
                    return false;
            }
        }
    }
}
