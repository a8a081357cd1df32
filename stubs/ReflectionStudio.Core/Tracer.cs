// Stand-in for the host application's tracer: writes errors to the trace output.
using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Helpers
{
    public static class Tracer
    {
        public static void Error(string strMessage, Exception ex)
        {
            Trace.TraceError(ex.Message + Environment.NewLine + strMessage);
        }
    }
}
