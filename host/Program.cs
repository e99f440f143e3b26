// The start: builds the scene, then runs the commands from a script file (the first argument)
// or standard input, one frame after each.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Build();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null && Commands.Run(line, Console.Out))
        {
        }
    }
}
