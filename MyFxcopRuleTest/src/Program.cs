/*
 * Runs OverLimitation once, then blocks on ReadLine until console input arrives.
 */
using System;


namespace MyFxcopRuleTest
{
    class Program
    {
        static void Main()
        {
            MyTest.OverLimitation();
            Console.ReadLine();
        }
    }
}
