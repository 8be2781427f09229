using System;
using System.IO;

/// <summary>
/// The start: plays the lines of the file named on the command line, else of standard input,
/// and prints the screen on "show" and at the end.
/// </summary>
public class Program {
    public static void Main(string[] args) {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Session session = new Session();
        string line;
        while ((line = input.ReadLine()) != null) {
            string output = session.Run(line);
            if (output.Length > 0) Console.WriteLine(output.TrimEnd('\n'));
        }
        Console.Write(session.Screen());
    }
}
