/*
 * Opens a hardware monitor with CPU monitoring enabled when constructed, and keeps it open until
 * disposal. Each read refreshes every hardware item and collects its temperature sensors that
 * currently report a value, in Celsius.
 */
using System;
using System.Collections.Generic;
using OpenHardwareMonitor.Hardware;

namespace CPUTemperature
{
    internal sealed class CpuTemperatureReader: IDisposable
    {
        private readonly Computer _computer;

        public CpuTemperatureReader()
        {
            this._computer = new Computer() { CPUEnabled = true };
            // Open must run before Hardware is enumerated, and the computer stays open across
            // reads until Dispose closes it.
            this._computer.Open();
        }

        public IReadOnlyDictionary<string, float> GetTemperaturesInCelsius()
        {
            var result = new Dictionary<string, float>();

            foreach (IHardware hardware in this._computer.Hardware)
            {
                // Refreshes the sensor readings first, so each call reports current values.
                hardware.Update();

                foreach (ISensor sensor in hardware.Sensors)
                {
                    if (sensor.SensorType == SensorType.Temperature)
                    {
                        // Sensors with no current reading are skipped rather than reported as
                        // zero.
                        if (sensor.Value.HasValue)
                        {
                            // Keyed by the sensor's unique identifier, so sensors with the same
                            // name, even on different hardware, each count.
                            result.Add(sensor.Identifier.ToString(), sensor.Value.Value);
                        }
                    }
                }
            }

            return result;
        }

        public void Dispose()
        {
            // Any exception thrown while closing is swallowed, so Dispose itself does not throw.
            try
            {
                this._computer.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
