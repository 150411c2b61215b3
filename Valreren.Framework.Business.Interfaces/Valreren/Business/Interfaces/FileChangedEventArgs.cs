/*
 * Event data naming a file and the kind of FileEvent that happened to it; both are set once in the
 * constructor and exposed through read-only properties.
 */
using System;

namespace Valreren.Business.Interfaces
{
	/// <summary>
	/// Summary description for FileChangedEventArgs.
	/// </summary>
	public class FileChangedEventArgs : EventArgs
	{
		private System.String m_FileName;
		private FileEvent m_EventType;
		
		public FileChangedEventArgs(System.String fileName, FileEvent eventType) : base()
		{
			m_FileName = fileName;
			m_EventType = eventType;
		}
		
		public System.String FileName
		{
			get
			{
				return m_FileName;
			}
		}
		
		public FileEvent EventType
		{
			get
			{
				return m_EventType;
			}
		}
	}
}
