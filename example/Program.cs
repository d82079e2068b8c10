using System;
using System.Globalization;
using UnityEngine;

namespace LD52.Example
{
    /// <summary>
    /// Starts the level and plays it from standard input, one command a line, in place of the
    /// keyboard and the mouse, until the input ends or the game quits.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var level = new Level();
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Execute(level, line))
                {
                    Console.Error.WriteLine("cannot read: {0}", line);
                }
            }

            Console.Write(level.Screen());
        }

        /// <summary>
        /// move H V N, wait N, press NAME, click NAME, show; # starts a comment.
        /// </summary>
        private static bool Execute(Level level, string line)
        {
            var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var number = NumberStyles.Float;
            var culture = CultureInfo.InvariantCulture;
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    return true;
                case "move" when words.Length == 4 && float.TryParse(words[1], number, culture, out var h)
                    && float.TryParse(words[2], number, culture, out var v) && int.TryParse(words[3], out var frames):
                    level.Move(h, v, frames);
                    return true;
                case "wait" when words.Length == 2 && int.TryParse(words[1], out var count):
                    level.Frames(count);
                    return true;
                case "press" when words.Length == 2:
                    level.Press(words[1]);
                    return true;
                case "click" when words.Length == 2:
                    return level.Click(words[1]);
                case "show" when words.Length == 1:
                    Console.Write(level.Screen());
                    return true;
                default:
                    return false;
            }
        }
    }
}
