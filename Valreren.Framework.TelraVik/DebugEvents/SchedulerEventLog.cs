/*
 * Writes scheduler events as nested XML and reads them back. SchedulerEventLog gives each event a
 * rising PubID and records the PubID of the event it is nested in as its TreeID. An event with
 * children is kept open on a stack until a matching SchedulerEventEnd closes it, and Dispose
 * closes any still open. SchedulerEventLogReader loads the file, rebuilds events by reflection
 * from their Name attribute, and either returns them as a flat array or raises SchedulerEventRead
 * for each one from a background thread.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Threading;

using Valreren.Framework.Utilities;
using Valreren.Framework.TelraVik.DebugEvents.Statistics;

namespace Valreren.Framework.TelraVik.DebugEvents
{
  public class SchedulerEventLog : IDisposable
  {
    string m_FileName;
    XmlTextWriter m_Writer;
    int noOfEntriesLogged;
    /// <summary>
    /// Holds the events whose elements are still open. The top is the parent of the next logged
    /// event.
    /// </summary>
    Stack m_ActiveSchedulerEvent = new Stack();
    /// <summary>
    /// Pre-increments, so the first PubID is 1. It has no lock of its own and is read only inside
    /// the lock in AddEntry.
    /// </summary>
    int NextPubID
    {
      get
      {
        return m_PubIDCounter = m_PubIDCounter + 1;
      }
    }
    int m_PubIDCounter = 0;

    #region Dispose

    bool disposed=false;

    public SchedulerEventLog(string fileName)
    {
      m_FileName = fileName;
      m_Writer = new XmlTextWriter(m_FileName, Encoding.UTF8);
      m_Writer.Formatting = Formatting.Indented;
      m_Writer.WriteStartDocument(true);
      // The DTD declares PubID as an XML ID, which lets the reader find an element by its PubID
      // through GetElementById.
      m_Writer.WriteDocType("SchedulerSession", null, null, 
        @"<!ELEMENT SchedulerSession ANY><!ELEMENT SchedulerEvent ANY><!ATTLIST SchedulerEvent PubID ID #REQUIRED>");
    }

    public void AddEntry(SchedulerEvent newEvent)
    {
      // The first entry must be a session. If it is not, a SchedulerSession is logged first so
      // that it becomes the element every later event is nested in.
      if (noOfEntriesLogged == 0 && !typeof(SchedulerSession).IsInstanceOfType(newEvent))
        AddEntry(new SchedulerSession());
      SchedulerEvent aSchedulerEvent;
      SchedulerEventEnd schedulerEventEnd ;
      SchedulerEvent poppedSchedulerEvent;
      using (SmartMonitor.Lock(m_Writer))
      {
        // For example, the session gets PubID 1 and is pushed. The next event then gets PubID 2
        // and TreeID 1.
        newEvent.PubID = NextPubID;
        aSchedulerEvent = GetActiveSchedulerEvent();
        if (aSchedulerEvent != null)
          newEvent.TreeID = aSchedulerEvent.PubID;
        // An end marker is not counted as an entry and writes no element of its own. It pops the
        // open parent and closes that element, and in debug builds it checks that the names match.
        if ((schedulerEventEnd = newEvent as SchedulerEventEnd) != null)
        {
          poppedSchedulerEvent = m_ActiveSchedulerEvent.Pop() as SchedulerEvent;
          Debug.Assert(poppedSchedulerEvent.GetType().Name == schedulerEventEnd.SchedulerEventName);
          m_Writer.WriteEndElement();
        }
        else 
        {
          noOfEntriesLogged++;
          newEvent.Serialize(m_Writer);
          if (newEvent.HasChildren)
            m_ActiveSchedulerEvent.Push(newEvent);
        }

        // A statistics event is followed by its contained events and then its own end marker, each
        // taken as a separate entry under the same lock, so no other thread's event comes between.
        if (newEvent is SchedulerStatistics)
        {
          foreach (SchedulerEvent se in (newEvent as SchedulerStatistics).SchedulerEvents)
            AddEntry(se);
          AddEntry(new SchedulerEventEnd(newEvent));
        }
      }
    }

    public SchedulerEvent GetActiveSchedulerEvent()
    {
      if (m_ActiveSchedulerEvent.Count > 0)
        return m_ActiveSchedulerEvent.Peek() as SchedulerEvent;
      else
        return null;
    }

    /// <summary>
    /// Closes the still-open elements innermost first, then ends the document. Setting m_Writer to
    /// null makes any later call do nothing.
    /// </summary>
    void Flush()
    {
      if (m_Writer != null)
      {
        while (m_ActiveSchedulerEvent.Count > 0)
        {
          SchedulerEvent popped = m_ActiveSchedulerEvent.Pop() as SchedulerEvent;
          m_Writer.WriteEndElement();
        }
        m_Writer.WriteEndDocument();
        m_Writer.Flush();
        m_Writer.Close();
        m_Writer = null;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        { // Relase the managed resources you added in
          // this class here.
          Flush();
        }
      }
      disposed = true;
    }
    #endregion
  }

  public class SchedulerEventLogReader
  {
    public event SchedulerEventReadHandler SchedulerEventRead;
    XmlDocument doc;
    Assembly assembly = null;
    string nameSpace = null;
    Thread backGroundThread = null;
    /// <summary>
    /// Nesting depth used by the background walk when none has been set.
    /// </summary>
    int m_levels = 3;

    bool disposed = false;

    public SchedulerEventLogReader(string fileName)
    {
      doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.Load(fileName);
    }

    XmlNode RootNode
    {
      get
      {
        return doc.DocumentElement;
      }
    }

    /// <summary>
    /// Only one background walk runs at a time. A call made while one is alive returns without
    /// changing m_levels.
    /// </summary>
    public void BackgroundReadEvents(int levels)
    {
      if (backGroundThread != null && backGroundThread.IsAlive) return;
      m_levels = levels;
      backGroundThread = new Thread(BackgroundReader);
      backGroundThread.Priority = ThreadPriority.BelowNormal;
      backGroundThread.Start();
    }

    /// <summary>
    /// Reports the root with TreeID 0, then walks m_levels levels below it. With levels 3 it
    /// reports the children, grandchildren and great-grandchildren of the root.
    /// </summary>
    void BackgroundReader()
    {
      int valuesRead=0;
      SchedulerEvent newEvent = CreateSchedulerEvent(RootNode, 0);
      if (newEvent != null)
      {
        if (SchedulerEventRead != null)
          SchedulerEventRead(this, new SchedulerEventArgs(newEvent));
        valuesRead += ReadEventsVariant(RootNode, newEvent.PubID, m_levels-1);
      }
      
    }

    private int ReadEventsVariant(XmlNode parentNode, int parentPubID, int levels)
    {
      int valuesRead=0;
      SchedulerEvent newEvent ;
      foreach (XmlNode node in parentNode.ChildNodes)
      {
        newEvent = CreateSchedulerEvent(node, parentPubID);
        if (newEvent != null)
        {
          valuesRead++;
          if (SchedulerEventRead != null)
            SchedulerEventRead(this, new SchedulerEventArgs(newEvent));
          if (levels > 0 && node.HasChildNodes)
            valuesRead += ReadEventsVariant(node, newEvent.PubID, levels-1);
        }
      }
      return valuesRead;
    }


    /// <summary>
    /// Only elements named SchedulerEvent become events. Any other node returns null and is skipped
    /// by the callers. ChildCount counts every child node.
    /// </summary>
    private SchedulerEvent CreateSchedulerEvent(XmlNode xmlNode, int parentPubID)
    {
      SchedulerEvent schedulerEvent = null;
      if (xmlNode.Name == @"SchedulerEvent")
      {
        string name = xmlNode.Attributes["Name"].Value;
        schedulerEvent = CreateSchedulerEvent(name);
        schedulerEvent.Deserialize(xmlNode);
        schedulerEvent.HasChildren = xmlNode.HasChildNodes;
        schedulerEvent.ChildCount = xmlNode.ChildNodes.Count;
        schedulerEvent.TreeID = parentPubID;
      }
      return schedulerEvent;
    }

    public SchedulerEvent[] SchedulerEventChilds(SchedulerEvent schedulerEvent, int levels)
    {
      return SchedulerEventChilds(schedulerEvent.PubID, levels);
    }

    /// <summary>
    /// An unknown id or a levels value of 0 returns an empty array. With levels 1, readLevels is 0,
    /// so only direct children are returned.
    /// </summary>
    public SchedulerEvent[] SchedulerEventChilds(int pubID, int levels)
    {
      XmlNode schedulerEventXML = doc.GetElementById(pubID.ToString());
      if (schedulerEventXML != null && levels > 0)
        return SchedulerEventChilds(schedulerEventXML, pubID, levels - 1);
      else
        return new SchedulerEvent[] { };
    }

    /// <summary>
    /// Builds the same flat order the writer took in. Every event that has child nodes is followed
    /// by whichever descendants fall within levels, then by a SchedulerEventEnd. The end marker is
    /// added even when no children were read.
    /// </summary>
    public SchedulerEvent[] ReadEvents(int levels)
    {
      ArrayList schedulerEvents = new ArrayList();
      SchedulerEvent newEvent = CreateSchedulerEvent(RootNode, 0);
      if (newEvent != null)
      {
        schedulerEvents.Add(newEvent);
        if (RootNode.HasChildNodes)
        {
          if (levels>0)
            schedulerEvents.AddRange(SchedulerEventChilds(RootNode, newEvent.PubID, levels-1));
          schedulerEvents.Add(new SchedulerEventEnd(newEvent.GetType()));
        }
      }
      return schedulerEvents.ToArray(typeof(SchedulerEvent)) as SchedulerEvent[];
    }

    private SchedulerEvent[] SchedulerEventChilds(XmlNode parentNode, int parentPubID, int readLevels)
    {
      ArrayList schedulerEvents = new ArrayList();
      SchedulerEvent newEvent ;
      foreach (XmlNode node in parentNode.ChildNodes)
      {
        newEvent = CreateSchedulerEvent(node, parentPubID);
        if (newEvent != null)
        {
          schedulerEvents.Add(newEvent);
          if (node.HasChildNodes)
          {
            if (readLevels > 0)
              schedulerEvents.AddRange(SchedulerEventChilds(node, newEvent.PubID, readLevels-1));
            schedulerEvents.Add(new SchedulerEventEnd(newEvent.GetType()));
          }
        }
      }
      return schedulerEvents.ToArray(typeof(SchedulerEvent)) as SchedulerEvent[];
    }

    /// <summary>
    /// Looks the name up first in the namespace of SchedulerEvent, then in its Statistics
    /// sub-namespace. The assembly and namespace are cached after the first call. A found type is
    /// built through its parameterless constructor.
    /// </summary>
    private SchedulerEvent CreateSchedulerEvent(string name)
    {
        if (assembly == null)
        {
            assembly = Assembly.GetAssembly(typeof(SchedulerEvent));
            nameSpace = typeof(SchedulerEvent).Namespace;
        }
        Type type = assembly.GetType(nameSpace + @"." + name);
        if (type == null)
            type = assembly.GetType(nameSpace + @".Statistics." + name);
        if (type != null)
            return Activator.CreateInstance(type) as SchedulerEvent;
        else
            return null;
    }
    #region Dispose
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The reader holds nothing to release, so this only sets the flag.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
        }
      }
      disposed = true;
    }
    #endregion
  }
}
