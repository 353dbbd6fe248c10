/*
 * Writes one message string to the pipeline: a fixed version string when the Info switch is set,
 * otherwise whether rtc.exe exists in the process's current directory.
 */
using System;
using System.IO;
using System.Management.Automation;

namespace DalmeDex.RazorTemplateCommand
{
    [Cmdlet(VerbsCommon.Get, "RtcWrap", DefaultParameterSetName = "value")]
    public class RtcCmdlet : Cmdlet
    {
        [Parameter(ParameterSetName = "value")]

        public Object Value { get; set; }

        [Parameter(ParameterSetName = "info")]
        public Boolean Info { get; set; }

        protected override void ProcessRecord()
        {

            // Info belongs to its own parameter set, so setting it skips the file check entirely.
            if (Info)
            {
                WriteObject("Version Info : 1.0.0.4");
                return;
            }

            try
            {
                var rtcPath = Path.Combine(Environment.CurrentDirectory, "rtc.exe");
                // The relative name resolves against the same current directory used to build
                // rtcPath.
                if (File.Exists("rtc.exe"))
                {
                    WriteObject($"rtc.exe found in {rtcPath}");
                }
                else
                {
                    WriteObject($"rtc.exe not found in {rtcPath}");
                }

            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, "rtc.exe not found", ErrorCategory.InvalidData, Value));
            }
        }
    }
}
