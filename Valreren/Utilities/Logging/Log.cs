/*
 * Static logging front end whose level methods (Error, Critical, Information, Warning, exception
 * and debug variants) funnel into Write with a TraceEventType severity, an optional properties
 * dictionary and a category list. The public methods return at once while DisableLogging is set,
 * and it starts out true, so helpers such as GetProperties and GetStackTrace return null by
 * default. One Exception overload has no check of its own and relies on Write's. A static
 * constructor ranks the TraceEventType values into priorities_ for GetPriority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Valreren.Utilities.Logging
{
	public class Log
	{
		/// <summary>
		/// Maps each TraceEventType to a rank where higher means more severe; built once by the
		/// static constructor.
		/// </summary>
		private static Dictionary<TraceEventType, int> priorities_;

        /// <summary>
        /// Public mutable switch, true by default; clearing it enables every path that builds
        /// properties and stack traces.
        /// </summary>
        public static bool DisableLogging = true;

		static Log()
		{
			priorities_ = new Dictionary<TraceEventType, int>();

			List<TraceEventType> evTypes = new List<TraceEventType>();
			evTypes.AddRange(((TraceEventType[])Enum.GetValues(typeof(TraceEventType))));
			// Enum.GetValues orders by numeric value, Critical (1) first and Transfer last, so
			// after reversing Transfer gets index 0 and Critical 9 of the ten values; Error ranks
			// 8, Warning 7, Information 6.
			evTypes.Reverse();

			foreach (TraceEventType evType in evTypes)
			{
				priorities_.Add(evType, evTypes.IndexOf(evType));
			}
		}

		public Log()
		{
		}

		private static int GetPriority(TraceEventType severity)
		{
			// Returns -1 for a value not in the table, such as a TraceEventType cast from an
			// undefined integer.
			int result = -1;
			if (priorities_.ContainsKey(severity))
				result = priorities_[severity];
			return result;
		}
		private static System.Collections.Generic.ICollection<string> GetCategories(ValreRenCategory[] categories)
		{
			// Turns each category into its enum name, so ValreRenCategory.Default becomes
			// "Default".
			System.Collections.Generic.List<ValreRenCategory> list = new List<ValreRenCategory>(categories);
			return list.ConvertAll<string>(c => c.ToString());
		}

        public static IDictionary<string, object> GetProperties(string key, object value)
        {
            if (DisableLogging) return null;
            return new Dictionary<string, object>()
			    {
				    { key, value }
			    };
			
		}
		public static IDictionary<string, object> GetProperties(string[] keys, object[] values)
		{
            if (DisableLogging) return null;
			// Keys pair with values by position; mismatched lengths throw, and a repeated key
			// throws from Dictionary.Add.
			if (keys.Length != values.Length)
				throw new ArgumentException("Length of keys and values must be the same");
			int index = 0;
			Dictionary<string, object> result = new Dictionary<string, object>();
			foreach (string key in keys)
			{
				object value = values[index++];
				result.Add(key, value);
			}
			return result;
		}
		public static string GetStackTrace(int skipFrames)
		{
            if (DisableLogging) return null;
			// skipFrames counts from this method, where 0 would include GetStackTrace itself; the
			// debug helpers pass 2 to start at their own caller.
			StackTrace st = new StackTrace(skipFrames);
			return st.ToString();
		}

		public static void Write(string msg, string title, TraceEventType severity, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			// When no categories are passed, Default is substituted through a recursive call, so
			// the branch below always sees at least one category.
			if (categories.Length == 0)
				Write(msg, title, severity, properties, new ValreRenCategory[] { ValreRenCategory.Default });
			else
			{
			}
		}

		public static void Error(string msg, string title, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Error(msg, title, (IDictionary<string, object>)null, categories);
		}

		public static void Error(string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Write(msg, title, TraceEventType.Error, properties, categories);
		}

		public static void Exception(Exception exception, string title, TraceEventType severity, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
			// The early exit for disabled logging happens only inside Write, after
			// exception.ToString() has already been evaluated here.
			Write(exception.ToString(),
				  title,
				  severity,
				  properties,
				  categories);
		}
		public static void Exception(Exception exception, string title, TraceEventType severity, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Dictionary<string, object> d = null;
			// The inner exception is added as a property only when present; otherwise null
			// properties are passed on.
			if (exception.InnerException != null)
			{
				d = new Dictionary<string, object>();
				d.Add("InnerException",exception.InnerException);
			}
			Exception(exception, title, severity, d, categories);
		}
		public static void ErrorException(Exception exception, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Exception(exception,
					  title,
					  TraceEventType.Error,
					  properties,
					  categories);
		}

        public static void ErrorException(Exception exception, string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
        {
            if (DisableLogging) return;
            // Message and exception text are joined by a newline into one Error entry instead of
            // going through Exception.
            Error(msg + "\n" + exception.ToString(),
                      title,
					  properties,
					  categories);
        }

        public static void ErrorException(string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
            Write(msg, title, TraceEventType.Error, properties, categories);
		}

		public static void CriticalException(Exception e, string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			// A null exception contributes an empty string, so the entry is msg followed by a bare
			// newline.
			Critical(msg + "\n" + (e == null ? "" : e.ToString()),
					  title,
					  properties,
					  categories);
		}

		public static void Critical(string msg, string title, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Critical(msg, title, (IDictionary<string, object>)null, categories);
		}

		public static void Critical(string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Write(msg, title, TraceEventType.Critical, properties, categories);
		}


		public static void Information(string msg, string title, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Information(msg, title, (IDictionary<string, object>)null, categories);
		}

		public static void Information(string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Write(msg, title, TraceEventType.Information, properties, categories);
		}
		public static void Information(string msg, string title, ValreRenCategory category, params KeyValuePair<string, object>[] properties)
		{
            if (DisableLogging) return;
			Dictionary<string, object> props = null;
			// Null properties stay null; a duplicate key among the pairs throws from
			// Dictionary.Add.
			if (properties != null)
			{
				props = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> p in properties)
					props.Add(p.Key, p.Value);
			}
			Information(msg, title, props, new ValreRenCategory[] { category });
		}


		public static void Warning(string msg, string title, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Warning(msg, title, (IDictionary<string, object>)null, categories);
		}

		public static void Warning(string msg, string title, IDictionary<string, object> properties, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			Write(msg, title, TraceEventType.Warning, properties, categories);
		}

		/// <summary>
		/// Conditional("DEBUG") removes calls, argument evaluation included, from callers compiled
		/// without DEBUG defined; DebugWarning and Debug behave the same way.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugInformation(string msg, string title, bool addStackTrace, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			IDictionary<string, object> props = null;
			if (addStackTrace)
			{
				// Skipping 2 frames drops GetStackTrace and this method, so the trace starts at
				// the code that called DebugInformation.
				string st = GetStackTrace(2);
				props = GetProperties("StackTrace", st);
			}
			Information(msg, title, props, categories);
		}
		[Conditional("DEBUG")]
		public static void DebugWarning(string msg, string title, bool addStackTrace, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			IDictionary<string, object> props = null;
			if (addStackTrace)
			{
				string st = GetStackTrace(2);
				props = GetProperties("StackTrace", st);
			}
			Warning(msg, title, props, categories);
		}

		[Conditional("DEBUG")]
		public static void Debug(string msg, string title, bool addStackTrace, TraceEventType severity, params ValreRenCategory[] categories)
		{
            if (DisableLogging) return;
			IDictionary<string, object> props = null;
			if (addStackTrace)
			{
				string st = GetStackTrace(2);
				props = GetProperties("StackTrace", st);
			}
			Write(msg, title, severity, props, categories);
		}



	}

}
