// The stand-in phone's start: runs TalleRex, prints each screen, reads "tap N" or "quit" from standard input.
using System.Text.RegularExpressions;

var phone = TalleRex.Phone.Phone.Start(typeof(TalleRex.MauiProgram).Assembly);
while (true)
{
    Console.Write(phone.Screen());
    Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null || line.Trim() == "quit")
    {
        Console.WriteLine();
        return;
    }
    Console.WriteLine(line);
    var tap = Regex.Match(line, @"^\s*tap\s+(\d+)\s*$");
    if (tap.Success && int.Parse(tap.Groups[1].Value) is var n && n >= 1 && n <= phone.Tappables.Count)
    {
        phone.Tap(n);
    }
    else
    {
        Console.WriteLine("tap N (N as numbered on the screen), or quit");
    }
}
