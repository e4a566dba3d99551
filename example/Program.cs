// The host's part of Unity: loads the first scene, then runs each typed line and prints the screen.
using System;

// Reading stops when ReadLine returns null at the end of input.
Host.Start();
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Host.Command(line));
}
