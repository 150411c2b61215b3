/*
 * Carries the settings of a user-defined alarm (its text, an auto-disappear delay, two
 * auto-acknowledge flags and a user id) and reads or writes them in a fixed binary layout through
 * BinaryReader and BinaryWriter.
 */
using System;
using System.IO;

namespace Valreren.Framework.Business.Interfaces
{
  [Serializable]
  public class UserAlarmData
  {
    private string m_text;
    private int m_autoDisappearDelay;
    private bool m_autoAck;
    private bool m_autoDisappAtAck;
    private string m_userId;

    public string UserAlarmText { get { return this.m_text; } set { this.m_text = value; } }
    public int AutoDisappearDelay { get { return this.m_autoDisappearDelay; } set { this.m_autoDisappearDelay = value; } }
    public bool AutoAck { get { return this.m_autoAck; } set { this.m_autoAck = value; } }
    public bool AutoDisappAtAck { get { return this.m_autoDisappAtAck; } set { this.m_autoDisappAtAck = value; } }
    public string UserID { get { return this.m_userId; } set { this.m_userId = value; } }

    /// <summary>
    /// Empty strings instead of null keep a default instance writable by Save.
    /// </summary>
    public UserAlarmData()
    {
      this.UserAlarmText = String.Empty;
      this.AutoDisappearDelay = 0;
      this.AutoAck = false;
      this.AutoDisappAtAck = false;
      this.UserID = String.Empty;
    }

    public UserAlarmData(string userAlarmText, int autoDisappearDelay, bool autoAck, bool autoDisappAtAck, string userID)
    {
      this.UserAlarmText = userAlarmText;
      this.AutoDisappearDelay = autoDisappearDelay;
      this.AutoAck = autoAck;
      this.AutoDisappAtAck = autoDisappAtAck;
      this.UserID = userID;
    }

    /// <summary>
    /// Reads fields in exactly the order Save writes them: string, Int32, two Booleans, string.
    /// Changing either method alone makes stored data unreadable.
    /// </summary>
    public void Load(BinaryReader reader)
    {
      this.UserAlarmText = reader.ReadString();
      this.AutoDisappearDelay = reader.ReadInt32();
      this.AutoAck = reader.ReadBoolean();
      this.AutoDisappAtAck = reader.ReadBoolean();
      this.UserID = reader.ReadString();
    }

    /// <summary>
    /// BinaryWriter.Write(string) rejects null, so both strings must be set. The default
    /// constructor starts them empty, but the parameterized one stores its arguments as given.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
      writer.Write(this.UserAlarmText);
      writer.Write(this.AutoDisappearDelay);
      writer.Write(this.AutoAck);
      writer.Write(this.AutoDisappAtAck);
      writer.Write(this.UserID);
    }
  }
}
