/*
 * Three-level map: a Guid, then two integer keys, down to temporary priority entries.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.Business.Interfaces
{
    public class TemporaryPriorities : DictionarySerializable<Guid, DictionarySerializable<int, Dictionary<int, IAlarmPriorityTemp>>>
    {
    }
}
