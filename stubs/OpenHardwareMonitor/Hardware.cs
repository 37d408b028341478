// Stand-in for the OpenHardwareMonitor library: reads CPU temperatures from Linux's hwmon
// interface, /sys/class/hwmon or the folder that HWMON_PATH names.
using System;
using System.IO;
using System.Linq;

namespace OpenHardwareMonitor.Hardware
{
    public enum SensorType
    {
        Temperature
    }

    public interface ISensor
    {
        SensorType SensorType { get; }
        string Name { get; }
        float? Value { get; }
        string Identifier { get; }
    }

    public interface IHardware
    {
        ISensor[] Sensors { get; }
        void Update();
    }

    internal sealed record HwmonSensor(string Identifier, string Name, float? Value, SensorType SensorType): ISensor;

    internal sealed class HwmonHardware: IHardware
    {
        private readonly string _folder;

        public HwmonHardware(string folder) => this._folder = folder;

        public ISensor[] Sensors { get; private set; } = new ISensor[0];

        public void Update() => this.Sensors = Directory.GetFiles(this._folder, "temp*_input")
            .Select(input => ReadSensor(input[..^"_input".Length]))
            .ToArray();

        internal static string Read(string file) => File.Exists(file) ? File.ReadAllText(file).Trim() : null;

        private static ISensor ReadSensor(string prefix) => new HwmonSensor(
            prefix,
            Read(prefix + "_label") ?? Path.GetFileName(prefix),
            float.TryParse(Read(prefix + "_input"), out float value) ? value / 1000 : null,
            SensorType.Temperature);
    }

    public sealed class Computer
    {
        public bool CPUEnabled { get; set; }

        public IHardware[] Hardware { get; private set; } = new IHardware[0];

        public void Open()
        {
            string root = Environment.GetEnvironmentVariable("HWMON_PATH") ?? "/sys/class/hwmon";
            if (this.CPUEnabled && Directory.Exists(root))
            {
                // Only hwmon folders whose name file reads coretemp, k10temp or cpu_thermal count
                // as CPU hardware, so drivers such as nvme are left out; the real library finds
                // CPUs through the processor itself rather than through files.
                this.Hardware = Directory.GetDirectories(root)
                    .Where(folder => new[] { "coretemp", "k10temp", "cpu_thermal" }.Contains(HwmonHardware.Read(Path.Combine(folder, "name"))))
                    .Select(folder => (IHardware)new HwmonHardware(folder))
                    .ToArray();
            }
        }

        public void Close() => this.Hardware = new IHardware[0];
    }
}
