using System;
using System.IO;
using System.Linq;
using Microsoft.FxCop.Sdk;
using Obvevan.Util.Setting;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The static constructor runs after the field initializers, so InitClass overwrites the
    /// defaults 1 and 2 with values from this assembly's .dll.config. The test expects 7 for
    /// Configured and 2 for NotConfigured, which means the file has a key only for Configured.
    /// </summary>
    public static class ConfiguredClass
    {
        public static readonly int Configured = 1;
        public static readonly int NotConfigured = 2;

        static ConfiguredClass()
        {
            ConfigHelper.AppSettings.InitClass(typeof(ConfiguredClass));
        }
    }

    // One class, so that the tests that redirect Console never run at the same time.
    public class RulesTests
    {
        private static string[] Run(string input, Func<object> entryPoint)
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            // Console.Out is restored in finally, so a throwing entry point does not leave later
            // tests writing into this StringWriter.
            try
            {
                entryPoint();
            }
            finally
            {
                Console.SetOut(original);
            }

            // RemoveEmptyEntries drops blank lines and the piece after the trailing newline, so
            // "a" NewLine "b" NewLine gives just {"a", "b"}.
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string[] RunRules(string target)
        {
            string rules = Path.Combine(AppContext.BaseDirectory, "Obvevan.FxCop.Rules.dll");
            // Main takes one string[], and Invoke wants one array element per parameter, so the
            // pair is wrapped in an object[].
            object[] args = { new[] { rules, target } };
            return Run("", () => typeof(BaseIntrospectionRule).Assembly.EntryPoint.Invoke(null, args));
        }

        [Fact]
        public void ConsoleProgramPrintsOverLimitationThreeTimesAndReturnsAfterEnter()
        {
            // "\n" is the Enter the program waits for, and a null argument list means the entry
            // point must take no parameters.
            string[] lines = Run("\n", () => typeof(MyFxcopRuleTest.MyTest).Assembly.EntryPoint.Invoke(null, null));

            Assert.Equal(new[] { "OverLimitation", "OverLimitation", "OverLimitation" }, lines);
        }

        [Fact]
        public void RulesReportExtenderAndMyTestFileOnly()
        {
            string[] lines = RunRules(Path.Combine(AppContext.BaseDirectory, "MyFxcopRuleTest.dll"));

            // Exactly two lines: one file problem, printed as file(line), and one member problem,
            // named by the member's full name.
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, l => l.Contains("MyTest.cs(1): ") && l.Contains("FileShouldLessThenLimitedLines: File Should Less Then 20 Lines"));
            Assert.Contains(lines, l => l.Contains(" MyFxcopRuleTest.MyTest.Extender: ") && l.Contains("FunctionShouldLessThenLimitedLines: Function Should Less Then 5 Lines"));
        }

        [Fact]
        public void RulesReportNothingForATargetWithoutSource()
        {
            // Only the .dll is copied and no .pdb, so the host reads no sequence points, every
            // method lacks a source line, and nothing is printed.
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "MyFxcopRuleTest.dll"), Path.Combine(dir, "MyFxcopRuleTest.dll"));

            Assert.Empty(RunRules(Path.Combine(dir, "MyFxcopRuleTest.dll")));
        }

        [Fact]
        public void FileRuleReportsEachLongFileOnceAcrossNamespaces()
        {
            string[] lines = RunRules(Path.Combine(AppContext.BaseDirectory, "Obvevan.FxCop.Rules.dll"));

            Assert.Contains(lines, l => l.Contains("FileShouldLessThenLimitedLines.cs(1): "));
            // Check(namespace, types) runs once for each namespace, so a file with types in two
            // namespaces could be printed twice; equality with Distinct requires every line to be
            // unique.
            Assert.Equal(lines.Distinct(), lines);
        }

        [Fact]
        public void ConfigHelperSetsConfiguredFieldsAndKeepsOtherDefaults()
        {
            Assert.Equal(7, ConfiguredClass.Configured);
            Assert.Equal(2, ConfiguredClass.NotConfigured);
        }
    }
}
