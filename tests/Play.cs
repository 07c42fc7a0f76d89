using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Drives the example's start and commands, as a player types them.
static class Play
{
    /// Runs the commands and returns what they printed.
    public static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) Example.Program.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// The start, then the login into scene 2.
    public static void Login()
    {
        Example.Program.Start();
        Run("click LoginPanel/SureText", "frames 40");
    }

    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
}
