using System;
using VELROLIN;

// Writes a pattern to DIO lines 0-3 through a DO task, reads it back through a DI task and
// prints it with the card's serial number.
class Program
{
    static void Main()
    {
        int[] lines = { 0, 1, 2, 3 };
        bool[] pattern = { true, false, true, true };

        var output = new VELROLINDOTask();
        var input = new VELROLINDITask();
        output.AddChannel(lines);
        input.AddChannel(lines);
        output.WriteSinglePoint(pattern);
        output.Start();
        input.Start();

        bool[] readBack = new bool[lines.Length];
        input.ReadSinglePoint(ref readBack);
        Console.WriteLine("Card {0}", output.Device.SerialNumber);
        for (int i = 0; i < lines.Length; i++)
        {
            Console.WriteLine("DIO_{0}: wrote {1}, read {2}", lines[i], pattern[i], readBack[i]);
        }

        input.Stop();
        output.Stop();
        output.Device.Release();
    }
}
