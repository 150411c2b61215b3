/*
 * Times the program's start-up in named steps and writes each step, the total and a longest-first
 * ranking to a text log named StartupLog. Callers call LogStartUpBeginning first, then
 * LogStartStep for each step (which closes the previous one), and LogStartComplete once at the
 * end. SuspendStart and ResumeStart bracket pauses, whose length is taken off both the current
 * step and the total. All state is static, and once LogStartComplete has run, every call returns
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelnoRen
{
    class StartUpLogger
    {
        static DateTime m_StartTime;
        static TimeSpan m_SuspensionTimeTotal;
        static Valreren.Framework.Utilities.TextLog m_Log = new Valreren.Framework.Utilities.TextLog("StartupLog");

        /// <summary>
        /// Set by LogStartComplete, which makes the logger one-shot for the lifetime of the
        /// process.
        /// </summary>
        static bool LoggingFinished = false;

        private class StartUpStep
        {
            public TimeSpan Duration { get; set; }
            public string Name { get; set; }
        }

        static List<StartUpStep> Steps = new List<StartUpStep>();

        static string m_CurrentStep;
        static DateTime m_CurrentStepStart;
        static TimeSpan m_CurrentStepSuspensionTime;

        static DateTime m_SuspendStart;

        public static void LogStartUpBeginning()
        {
            if (LoggingFinished) return;
            LogLine("-----MONITOR STARTING UP ------");
            m_StartTime = DateTime.UtcNow;
            m_CurrentStep = null;
        }

        public static void LogStartStep(string description)
        {
            if (LoggingFinished) return;
            DateTime now  = DateTime.UtcNow;

            if (m_CurrentStep != null)
            {
                StartUpStep CompletedStep = new StartUpStep();
                // Example: a step that started at 10 s and was suspended for 2 s, with the next
                // step starting at 15 s, lasts 3 s and is logged as its name followed by "   (3)".
                CompletedStep.Duration = now - m_CurrentStepStart - m_CurrentStepSuspensionTime;
                CompletedStep.Name = m_CurrentStep + "   (" + CompletedStep.Duration.TotalSeconds.ToString() + ")";
                LogLine(CompletedStep.Name);
                Steps.Add(CompletedStep);
            }

            m_CurrentStep = description;
            m_CurrentStepStart = now;
            m_CurrentStepSuspensionTime = new TimeSpan(0);
        }

        public static void SuspendStart()
        {
            if (LoggingFinished) return;

            m_SuspendStart = DateTime.UtcNow;
        }

        public static void ResumeStart()
        {
            if (LoggingFinished) return;
            // Must follow a SuspendStart. A second SuspendStart before the resume overwrites the
            // start time, so nested pauses are not added up.
            TimeSpan SuspendedTime = (DateTime.UtcNow - m_SuspendStart);
            m_CurrentStepSuspensionTime += SuspendedTime;
            m_SuspensionTimeTotal += SuspendedTime;
        }

        public static void LogStartComplete()
        {
            if (LoggingFinished) return;

            LoggingFinished = true;

            DateTime now = DateTime.UtcNow;
            if (m_CurrentStep != null)
            {
                StartUpStep CompletedStep = new StartUpStep();
                CompletedStep.Duration = now - m_CurrentStepStart - m_CurrentStepSuspensionTime;
                CompletedStep.Name = m_CurrentStep + "   (" + CompletedStep.Duration.TotalSeconds.ToString() + ")";
                LogLine(CompletedStep.Name);
                Steps.Add(CompletedStep);
            }

            // Suspensions are subtracted from the total even when they fell outside any step.
            TimeSpan Duration = now - m_StartTime - m_SuspensionTimeTotal;
            LogLine("-----MONITOR START COMPLETED (TOTAL TIME: " + Duration.TotalSeconds.ToString() + ") ------");

            LogLine("");
            LogLine("-----DURATION OF STEPS IN SORTED ORDER (LONGEST STEP FIRST):----");
            // Sorting ascending and then reversing gives longest first; steps of equal duration
            // appear in reverse order of completion.
            foreach (string s in Steps.OrderBy(s => s.Duration).Select(s=>s.Name).Reverse())
                LogLine(s);
            LogLine("------------------------ END -----------------------------------");
        }

        static void LogLine(string line)
        {
            m_Log.WriteToLog("    " + line, false, Valreren.Framework.Utilities.LogLevel.Normal);
        }
    }
}
