/*
 * Holds the parsed settings Program uses to wait on a process and then start a command.
 */
namespace WDDiscoveryMonitor
{
    internal class DiscoveryData
    {
        public int Pid { get; set; }
        public string StartCommand { get; set; }
        public string MonitorFilePath { get; set; }
        public string[] StartCommandArgs { get; set; }
        public string WorkingDir { get; set; }
    }
}
