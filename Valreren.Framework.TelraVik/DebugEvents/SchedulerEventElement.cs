namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// A name and value pair kept with its display text; the value itself is held by reference.
	/// </summary>
	public class SchedulerEventElement
	{
		readonly string m_Name;
		readonly object m_Value;
		readonly string m_StringValue;

		/// <summary>
		/// Initializes a new instance of the SchedulerEventElement class
		/// </summary>
		/// <param name="name">The name of the SchedulerEvent element</param>
		/// <param name="obj">The SchedulerEvent element</param>
		/// <param name="valueText">The value as a string</param>
		public SchedulerEventElement(string name, object obj, string valueText)
		{
			m_Name = name;
			m_Value=obj;
			m_StringValue=valueText;
		}

		/// <summary>
		/// Gets the name of the SchedulerEvent element
		/// </summary>
		public string Name
		{
			get {return m_Name;}
		}

		
		/// <summary>
		/// Gets the value of the SchedulerEvent element
		/// </summary>
		public object Value
		{
			get {return m_Value;}
		}

		/// <summary>
		/// Gets the SchedulerEvent Value as a string
		/// </summary>
		public string StringValue
		{
			get {return m_StringValue;}
		}

		
		public override string ToString()
		{
			// A null Value is shown as empty.
			return string.Format("{0}={1}",Name,Value);
		}
		
	}
}
