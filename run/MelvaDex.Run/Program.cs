using System;
using System.IO;

namespace MelvaDex.Run
{
    /// <summary>
    /// dotnet run --project run/MelvaDex.Run -- [--data FOLDER] [--locale en-GB] [--server http://127.0.0.1:5080]
    /// Starts the app, prints its screen, then reads one command a line (see Phone.Execute; "quit" ends) and
    /// prints the screen after each. The app's own log lines go to stderr, as a phone's go to its log.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new PhoneOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data":
                        options.DataDirectory = Path.GetFullPath(args[i + 1]);
                        break;
                    case "--locale":
                        options.Locale = args[i + 1];
                        break;
                    case "--server":
                        options.Server = args[i + 1];
                        break;
                    default:
                        Console.Error.WriteLine($"Unknown option {args[i]}. Options: --data FOLDER, --locale xx-YY, --server URL.");
                        return 2;
                }
            }

            var screen = Console.Out;
            Console.SetOut(Console.Error);
            var phone = Phone.Start(options);
            screen.WriteLine($"data folder {phone.DataDirectory}");
            screen.Write(phone.Screen());
            screen.Flush();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit")
                    break;
                if (line.Length == 0)
                    continue;
                screen.WriteLine("> " + line);
                try
                {
                    screen.Write(phone.Execute(line));
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException)
                {
                    screen.WriteLine("error: " + e.Message);
                }
                catch (Exception e)
                {
                    screen.WriteLine("the app stopped: " + e);
                    return 1;
                }
                screen.Flush();
            }
            return 0;
        }
    }
}
