using System;
using System.Diagnostics;
using KellermanSoftware.CompareNetObjects;
using AutoMapper;

namespace PerformanceProblem
{
    class Program
    {
        static void Main(string[] args)
        {
            CompareObjects co = new CompareObjects();

            var configurationStore = new ConfigurationStore(new TypeMapFactory(), Mappers.MapperRegistry.AllMappers());
            IMappingEngine cloneMapper = new MappingEngine(configurationStore);

            Stopwatch sw = new Stopwatch();
            // Timing includes both the comparison and writing the differences text, so console
            // output cost is part of the reported figure.
            sw.Start();
            // Comparing the engine with itself still walks its whole object graph.
            co.Compare(cloneMapper, cloneMapper);
            Console.WriteLine(co.DifferencesString);
            sw.Stop();

            Console.WriteLine(sw.ElapsedMilliseconds);
        }
    }
}
