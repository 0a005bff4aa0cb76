// The host's part: loads the console's scene, runs the player loop at about 30 frames a second and
// takes typed commands, one a frame.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

// Exactly two arguments are needed and the port must parse as an int; otherwise usage goes to
// stderr and the exit code is 2.
if (args.Length != 2 || !int.TryParse(args[1], out int port))
{
    Console.Error.WriteLine("usage: example SERVER_IP PORT");
    return 2;
}
Scene.Build(args[0], port);
Console.WriteLine("commands: click PATH | hover PATH | type PATH TEXT | key left|right | show [PATH-PREFIX] | quit");

var commands = new BlockingCollection<string>();
// Console.ReadLine blocks, so it runs on its own background thread and the frame loop never waits
// for input; at end of input it queues "quit" so the loop still exits.
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
    commands.Add("quit");
}) { IsBackground = true }.Start();

while (true)
{
    Player.Frame(1f / 30);
    Thread.Sleep(33);
    // TryTake does not wait, and at most one command is taken per frame.
    if (commands.TryTake(out string command))
    {
        // Splitting into at most three words keeps a typed TEXT whole: "type a/b hello world"
        // gives "type", "a/b" and "hello world".
        string[] words = command.Trim().Split(' ', 3);
        try
        {
            // A command missing its PATH, such as "click" alone, throws IndexOutOfRangeException;
            // that and ArgumentException are printed and the loop goes on.
            switch (words[0])
            {
                case "click": Player.Click(words[1]); break;
                case "hover": Player.Hover(words[1]); break;
                case "type": Player.Type(words[1], words.Length > 2 ? words[2] : ""); break;
                case "key":
                    if (words[1] == "left") Player.Key(KeyCode.LeftArrow);
                    else if (words[1] == "right") Player.Key(KeyCode.RightArrow);
                    else Console.WriteLine("unknown key: " + words[1]);
                    break;
                case "show": Console.WriteLine(string.Join("\n", Player.Screen(words.Length > 1 ? words[1] : ""))); break;
                case "quit": Player.Clear(); return 0;
                case "": break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
        }
    }
}
