/*
 * Serializes Value to JSON with Json.NET and writes it to the pipeline as one string, with double
 * quotes swapped for single quotes.
 */
using Newtonsoft.Json;
using System;
using System.Management.Automation;

namespace DalmeDex.RazorTemplateCommand
{
    [Cmdlet(VerbsCommon.Get, "RtcJson")]
    public class JsonCmdlet : Cmdlet
    {
        [Parameter(ParameterSetName = "value")]
        public Object Value { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                String jsonString = JsonConvert.SerializeObject(Value);
                // For example {"a":"b"} becomes {'a':'b'}; quotes inside string values are swapped
                // too.
                jsonString = jsonString.Replace("\"", "'");
                WriteObject(jsonString);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, "json parse", ErrorCategory.InvalidData, Value));
            }

        }
    }
}
