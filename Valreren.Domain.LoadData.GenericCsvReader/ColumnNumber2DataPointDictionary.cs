/*
 * Dictionary keyed by UInt16 that holds ColumnNumber2DataPoint mappings, adding no members of its
 * own.
 */
using System;
using System.Collections.Generic;
using Valreren.Utilities;

namespace Valreren.Domain.LoadData.GenericCsvReader
{
    /// <summary>
    /// Serializable is not inherited from Dictionary, so it must be declared here.
    /// </summary>
    [Serializable]
    public class ColumnNumber2DataPointDictionary : Dictionary<UInt16, ColumnNumber2DataPoint>
    {
    }
}
