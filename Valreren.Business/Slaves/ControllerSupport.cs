/*
 * Loads, once per process through Instance, an XML table that maps each controller name to a
 * data-polling handler and to per-operation handlers, each held as a class name plus assembly name
 * in ActivationParams. Initialize parses the file and hands each Controller element to
 * ReadController, which fills both maps and passes each Operation element to ReadOperation.
 * Supports falls back to the "ISO" entry only when a controller is not listed at all; the two Get
 * methods return the stored entry or null.
 */
using System;
using System.Collections.Generic;
using Valreren.Framework.Business.IBroker;
using System.IO;
using System.Xml;
using System.Xml.XPath;


namespace Valreren.Business.Slaves
{
	[Serializable()]
	public class ControllerSupport : IContainerSupport
	{
		private static ControllerSupport m_Instance;

		private Dictionary<string,ActivationParams> m_DataPolling;
		/// <summary>
		/// Controller name to (operation name to handler). Operation keys are the raw XML Name text
		/// and are looked up with ContainerAction.ToString(), so they must spell the enum member
		/// names exactly, case included.
		/// </summary>
		private Dictionary<string, Dictionary<string, ActivationParams>> m_Commands;

		private ControllerSupport()
		{
			m_Commands = new Dictionary<string, Dictionary<string, ActivationParams>>();
			m_DataPolling = new Dictionary<string, ActivationParams>();
		}

		public void Initialize(string xmlFileName)
		{
			string buffer = File.ReadAllText(xmlFileName);

			m_Commands = new Dictionary<string, Dictionary<string, ActivationParams>>();

			XmlDocument document = new XmlDocument();
			document.LoadXml(buffer);
			XPathNavigator navi = document.CreateNavigator();
			if (navi != null)
			{
				navi.MoveToFirstChild();
				XPathNodeIterator iterator = navi.SelectChildren("Controller", "");
				for (int i=0; i<iterator.Count; i++)
				{
					iterator.MoveNext();
					ReadController(iterator.Current);
				}
			}

		}

		private string AsString(ContainerAction ca)
		{
			return ca.ToString();
		}

		private void ReadOperation(XPathNavigator navi, string controllerName)
		{
			// Name, HandlerName and AssemblyName must come in that order, since MoveToNext only
			// searches later siblings; if any is missing, the operation is not registered.
			if (navi.MoveToChild("Name", ""))
			{
				string op = navi.Value;
				if (navi.MoveToNext("HandlerName", ""))
				{
					string className = navi.Value;
					if (navi.MoveToNext("AssemblyName", ""))
					{
						string assemblyName = navi.Value;

						ActivationParams activationParams = new ActivationParams();
						activationParams.AssemblyName = assemblyName;
						activationParams.ClassName = className;
						Dictionary<string, ActivationParams> pairs =m_Commands[controllerName];
						pairs[op] = activationParams;
					}
				}
			}
			navi.MoveToParent();
		}

		private void ReadController(XPathNavigator navi)
		{
			if (navi.MoveToChild("Name", ""))
			{
				string controllerType = navi.Value;
				if (navi.MoveToNext("DataPolling", ""))
				{
					if (navi.MoveToChild("HandlerName", ""))
					{
						string className = navi.Value;
						if (navi.MoveToNext("AssemblyName", ""))
						{
							string assemblyName = navi.Value;

							ActivationParams activationParams = new ActivationParams();
							activationParams.AssemblyName = assemblyName;
							activationParams.ClassName = className;
							m_DataPolling[controllerType] = activationParams;
						}
						// These two climbs go from HandlerName or AssemblyName back to DataPolling
						// and then to Controller, so the SelectChildren below runs on the
						// Controller element.
						navi.MoveToParent();
					}
					navi.MoveToParent();
				}
				else
					navi.MoveToParent();

				// A fresh map replaces any map from an earlier Controller with the same Name, so
				// for duplicate names only the last element's operations remain.
				Dictionary<string, ActivationParams> supportPairs = new Dictionary<string, ActivationParams>();
				m_Commands[controllerType] = supportPairs;
				

				XPathNodeIterator iterator = navi.SelectChildren("Operation", "");
				for (int i = 0; i < iterator.Count; i++)
				{
					iterator.MoveNext();
					ReadOperation(iterator.Current, controllerType);
				}
			}
		}

		private bool SupportsISO(ContainerAction whichAction)
		{
			bool defaultToISO;
			return SupportsSpecific("ISO", whichAction, out defaultToISO);
		}

		/// <summary>
		/// defaultToISO is true only when controllerName has no entry at all. Example: an unlisted
		/// "X" with an action listed under "ISO" makes Supports true, while a listed "X" without
		/// that action gives false with no fallback.
		/// </summary>
		private bool SupportsSpecific(string controllerName, ContainerAction whichAction, out bool defaultToISO)
		{
			bool result = false;
			string opName = AsString(whichAction);
			Dictionary<string, ActivationParams> pair=null;
			if (m_Commands.ContainsKey(controllerName))
				pair = m_Commands[controllerName];
			if (pair != null)
			{
				result = pair.ContainsKey(opName);
			}
			if (result)
			{
				defaultToISO = false;
			}
			else
				defaultToISO = pair == null;
			return result;
		}


		public bool Supports(string controllerName,ContainerAction whichAction)
		{
			bool supportDefaults;
			bool supportsContainer = SupportsSpecific(controllerName, whichAction, out supportDefaults);

			if (!supportsContainer && supportDefaults)
				supportsContainer = SupportsISO(whichAction);
			return supportsContainer;
		}

		/// <summary>
		/// There is no ISO fallback here: for an unlisted controller this returns null even when
		/// Supports returned true through "ISO".
		/// </summary>
		public ActivationParams GetCommandParams(string controllerName, ContainerAction whichAction)
		{
			ActivationParams result = null;
			Dictionary<string, ActivationParams> pair = null;
			string opName = AsString(whichAction);
			if (m_Commands.ContainsKey(controllerName))
				pair = m_Commands[controllerName];
			if (pair != null)
				if (pair.ContainsKey(opName))
					result = pair[opName];
			
			return result;
		}

		public ActivationParams GetDataPollParams(string controllerName)
		{
			ActivationParams result = null;
			if (m_DataPolling.ContainsKey(controllerName))
				result = m_DataPolling[controllerName];
			return result;
		}

		public static ControllerSupport Instance
		{
			get
			{
				if (m_Instance == null)
				{
					ControllerSupport instance = new ControllerSupport();
					// The path is fixed relative to the application base directory. If the file is
					// missing or malformed, Initialize throws before m_Instance is set, so the
					// next access tries again.
					string fname = AppDomain.CurrentDomain.BaseDirectory + @"\Slaves\ControllerSpecific\ControllerSupport.xml";

					instance.Initialize(fname);
					m_Instance = instance;
				}
				return m_Instance;
			}
		}

	}
}
