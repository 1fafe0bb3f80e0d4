/*
 * Turns the command-line array into a DiscoveryData: the first four entries fill the fixed fields,
 * and any entries after them become the start command's arguments.
 */
using System;

namespace WDDiscoveryMonitor
{
    internal class ArgumentsParser
    {
        public DiscoveryData Parse(string[] args)
        {
            if (args.Length < 4)
            {
                throw new ArgumentException("Invalid arguments count. There must be 3 arguments provided");
            }

            var data = new DiscoveryData
            {
                Pid = int.Parse(args[0]),
                MonitorFilePath = args[1],
                WorkingDir = args[2],
                StartCommand = args[3]
            };

            // Four entries give an empty array, and six entries give two arguments.
            var startCommandArgs = new string[args.Length - 4];
            Array.Copy(args, 4, startCommandArgs, 0, startCommandArgs.Length);

            data.StartCommandArgs = startCommandArgs;
            return data;
        }
    }
}
