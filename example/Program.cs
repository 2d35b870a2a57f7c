using System;
using System.IO;

/// <summary>
/// Starts the example host: registers the scenes and prefabs, then reads commands from the files
/// named as arguments, or from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        var host = new Host();
        if (args.Length == 0)
            host.Run(Console.In);
        foreach (string path in args)
            using (var reader = new StreamReader(path))
                host.Run(reader);
    }
}
