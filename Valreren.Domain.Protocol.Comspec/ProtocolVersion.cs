/*
 * Lists the supported protocol versions, ordered oldest to newest.
 */
using System;

namespace Valreren.Domain.Protocol.Comspec
{
  [Serializable]
  public enum ProtocolVersion
  {
    V1_4,
    V1_5,
    V1_6
  }
}
