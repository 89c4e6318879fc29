using System;
using System.IO;

// Builds the example scene, then plays the input script named on the command line, one command a
// line, printing each command before what it makes happen.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- INPUT_SCRIPT");
    return 2;
}

ExampleScene.Build();
foreach (var line in File.ReadAllLines(args[0]))
{
    if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
    {
        Console.WriteLine("> " + line.Trim());
    }
    ExampleScene.Run(line);
}
return 0;
