/*
 * Times one deep comparison of an AutoMapper mapper, built from an empty configuration, against
 * itself, then prints the reported differences and the elapsed milliseconds.
 */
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
            CompareLogic co = new CompareLogic();

            var mapperConfiguration = new MapperConfiguration(cfg => { });
            IMapper cloneMapper = mapperConfiguration.CreateMapper();

            // The stopwatch starts only after the mapper is built, so the printed time covers just
            // the Compare call and its output.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Console.WriteLine(co.Compare(cloneMapper, cloneMapper).DifferencesString);
            sw.Stop();

            Console.WriteLine(sw.ElapsedMilliseconds);
        }
    }
}
