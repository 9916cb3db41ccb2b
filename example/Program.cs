// Starts the game on the engine stand-in: loads scene 0, then plays one command a line from
// standard input until it ends (see README).
using System;

Host host = new Host();
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
