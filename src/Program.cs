/*
 * Reads every reported CPU temperature once and prints the highest in Celsius; the reader is
 * disposed when Main ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CPUTemperature
{
    class Program{
        static void Main(string[] args)
        {
            using var reader = new CpuTemperatureReader();
            IReadOnlyDictionary<string, float> temperatures = reader.GetTemperaturesInCelsius();
            var values = new List<float>();
            foreach (KeyValuePair<string, float> temperature in temperatures)
            {
                values.Add(temperature.Value);
            }
            
            // Max throws if no sensor reported a value.
            Console.WriteLine(values.Max());

        }

    }
}
