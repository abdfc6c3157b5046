// Starts the game at its Menu scene and reads one command a line until quit or end of input.
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Game.Start();
            string line;
            while ((line = System.Console.ReadLine()) != null)
            {
                if (!Game.Command(line))
                    return;
            }
            Host.Quit();
        }
    }
}
