/*
 * Runs scripts against the module's cmdlets through a PowerShell instance and checks the objects
 * they return and the errors they write. Run clears any queued commands, imports the assembly that
 * holds JsonCmdlet, then invokes the script.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using Xunit;

namespace DalmeDex.RazorTemplateCommand.Tests
{
    public class CmdletTests
    {
        private readonly PowerShell shell = PowerShell.Create();

        private Collection<PSObject> Run(String script)
        {
            // Without clearing, commands queued by an earlier Run on the same instance would be
            // invoked again.
            shell.Commands.Clear();
            shell.AddCommand("Import-Module").AddParameter("Assembly", typeof(JsonCmdlet).Assembly)
                .AddStatement().AddScript(script);
            return shell.Invoke();
        }

        [Fact]
        public void JsonTurnsDoubleQuotesIntoSingle()
        {
            var output = Run("Get-RtcJson -Value ([ordered]@{ a = 'x \"y\"'; n = 1,2 })");
            // Strings come back single-quoted, with their inner double quotes turned into escaped
            // single quotes.
            Assert.Equal("{'a':'x \\'y\\'','n':[1,2]}", Assert.Single(output).BaseObject);
        }

        [Fact]
        public void JsonWritesParseErrorWithValue()
        {
            // The hashtable contains itself, and the test expects exactly one error whose target
            // is that same hashtable, with no output.
            var output = Run("$h = @{}; $h.me = $h; Get-RtcJson -Value $h");
            var error = Assert.Single(shell.Streams.Error);
            Assert.Empty(output);
            Assert.StartsWith("json parse", error.FullyQualifiedErrorId);
            Assert.Same(shell.Runspace.SessionStateProxy.GetVariable("h"), error.TargetObject);
        }

        [Fact]
        public void WrapInfoWritesVersion()
        {
            Assert.Equal("Version Info : 1.0.0.4", Assert.Single(Run("Get-RtcWrap -Info $true")).BaseObject);
        }

        [Fact]
        public void WrapLooksForRtcInCurrentDirectory()
        {
            String rtcPath = Path.Combine(Environment.CurrentDirectory, "rtc.exe");
            Assert.Equal($"rtc.exe not found in {rtcPath}", Assert.Single(Run("Get-RtcWrap")).BaseObject);
            // An empty file is enough to flip the result to found, and finally removes it even if
            // the assertion fails.
            File.WriteAllText(rtcPath, "");
            try
            {
                Assert.Equal($"rtc.exe found in {rtcPath}", Assert.Single(Run("Get-RtcWrap")).BaseObject);
            }
            finally
            {
                File.Delete(rtcPath);
            }
        }
    }
}
