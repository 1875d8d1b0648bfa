/*
 * Static methods that each write fixed text to the console, one line per WriteLine call, and
 * differ only in how many lines they print; they share no state, so any call order works.
 */
using System;

namespace MyFxcopRuleTest
{
    public static class MyTest
    {
        public static void ThisIsAFucntion()
        {
            Console.WriteLine("ThisIsAFucntion");
        }

        public static void OverLimitation()
        {
            Console.WriteLine("OverLimitation");
            Console.WriteLine("OverLimitation");
            Console.WriteLine("OverLimitation");
        }

        public static void MakeItLooksHuge()
        {
            Console.WriteLine("DoNothing");
        }

        /// <summary>
        /// Writes "hello." seven times, the most lines of any method here.
        /// </summary>
        public static void Extender()
        {
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
            Console.WriteLine("hello.");
        }
    }
}
