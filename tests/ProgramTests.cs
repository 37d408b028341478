/*
 * Runs the CPUTemperature program's entry point in-process against a prepared hwmon folder given
 * through HWMON_PATH, then checks what it prints or throws.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace CPUTemperature.Tests
{
    public class ProgramTests
    {
        private static string Run(string hwmonPath)
        {
            // Set before invoking the entry point so the stub's Computer.Open reads this folder
            // instead of /sys/class/hwmon.
            Environment.SetEnvironmentVariable("HWMON_PATH", hwmonPath);
            var output = new StringWriter();
            Console.SetOut(output);
            Assembly.Load("CPUTemperature").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString().Trim();
        }

        [Fact]
        public void PrintsHighestCpuReading()
        {
            // Both coretemp packages have a "Core 0"; the hotter nvme folder is no CPU.
            Assert.Equal("52", Run(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/hwmon")));
        }

        [Fact]
        public void NoReadingEndsInInvalidOperationException()
        {
            // An empty temporary folder yields no CPU hardware, and reflection wraps the program's
            // exception in TargetInvocationException.
            var error = Assert.Throws<TargetInvocationException>(() => Run(Directory.CreateTempSubdirectory().FullName));
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }
    }
}
