// Stand-in for YR_BC_Management (another program, not rebuilt here): it only shows that it was started.
using System;
using System.IO;

static class Program
{
    static void Main()
    {
        const string line = "YR_BC_Management started";
        Console.WriteLine(line);
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YR_BC_Management.log"), line + Environment.NewLine);
    }
}
