// Stand-in for Fabric Crashlytics crash reporting (not served by any registry): each report is
// printed as a line.
using System;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString) =>
            Console.WriteLine("Crashlytics.RecordCustomException " + name + " " + reason + ": " + stackTraceString);
    }
}
