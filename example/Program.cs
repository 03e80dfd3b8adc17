// The start: loads the scene, as Unity would, and plays the commands typed on standard input.
using System;

c_player.f_start();
string line;
while ((line = Console.ReadLine()) != null && c_player.f_command(line))
{
}
