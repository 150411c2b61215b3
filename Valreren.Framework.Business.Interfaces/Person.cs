/*
 * Serializable holder of a read-only name. The parameterless constructor sets None to true and the
 * name to "--", while the named constructor keeps None false.
 */
namespace Valreren.Framework.Business.Interfaces
{
	[System.Serializable]
	public class Person
	{
		private string m_name = "XXX";
		private bool m_None = false;
		
		public Person()
		{
			m_None = true;
			m_name = "--";
		}
		
		public Person(string name)
		{
		
			m_name = name;
		}
		
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		
		public bool None
		{
			get
			{
				return m_None;
			}
		}
	}
}
