// Stand-in for a player's hands and eyes: a typed-command console over the host's player loop
// (look, click, hold, slide, wait, quit).
using System;
using System.Globalization;
using System.IO;

namespace UnityHost
{
    public static class HostConsole
    {
        /// <summary>Seconds of frames run after each command but look and quit.</summary>
        const float SettleSeconds = 3;

        const string Help = "commands: look [name] | click name | hold name | slide name value | wait seconds | quit";

        /// <summary>Reads commands, one a line, until quit or the end of input; returns 0.</summary>
        public static int Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                int space = line.IndexOf(' ');
                string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
                string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                if (verb == "quit" || verb == "exit") break;
                try
                {
                    switch (verb)
                    {
                        case "look":
                            output.Write(Engine.Look(rest.Length == 0 ? null : rest));
                            continue;
                        case "click":
                            Engine.Click(NeedName(verb, rest));
                            break;
                        case "hold":
                            Engine.Hold(NeedName(verb, rest));
                            break;
                        case "slide":
                        {
                            int last = rest.LastIndexOf(' ');
                            if (last < 0 || !float.TryParse(rest.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                                throw new InvalidOperationException("usage: slide name value");
                            Engine.Slide(rest.Substring(0, last).Trim(), value);
                            break;
                        }
                        case "wait":
                        {
                            if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                                throw new InvalidOperationException("usage: wait seconds");
                            Engine.Wait(seconds);
                            break;
                        }
                        default:
                            output.WriteLine("unknown command \"" + verb + "\"; " + Help);
                            continue;
                    }
                    Engine.Wait(SettleSeconds);
                    Report(output);
                }
                catch (InvalidOperationException e)
                {
                    output.WriteLine(e.Message);
                }
                output.Flush();
            }
            output.Flush();
            return 0;
        }

        static string NeedName(string verb, string rest)
        {
            if (rest.Length == 0) throw new InvalidOperationException("usage: " + verb + " name");
            return rest;
        }

        /// <summary>Prints and clears the sounds, floating messages and errors since the last report.</summary>
        static void Report(TextWriter output)
        {
            foreach (string s in Engine.Sounds) output.WriteLine("sound: " + s);
            foreach (string m in Engine.Messages) output.WriteLine("message: " + OneLine(m));
            foreach (string e in Engine.Errors) output.WriteLine("error: " + FirstLine(e));
            Engine.Sounds.Clear();
            Engine.Messages.Clear();
            Engine.Errors.Clear();
            output.WriteLine("ok");
        }

        static string OneLine(string s) { return s.Replace("\r", "").Replace("\n", " "); }

        static string FirstLine(string s)
        {
            int nl = s.IndexOf('\n');
            return nl < 0 ? s : s.Substring(0, nl);
        }
    }
}
