using System;
using UnityHost;

/// <summary>
/// Starts the game: builds the scene, then hands over to the typed-command console.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scene.Build();
        Console.WriteLine("Commands: look [name], click name, hold name, slide name value, wait seconds, quit");
        return HostConsole.Run(Console.In, Console.Out);
    }
}
