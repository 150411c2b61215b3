/*
 * String list of match values, serialized with each item under the element name Match.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [System.Runtime.Serialization.CollectionDataContract(ItemName = "Match")]
    public class MyMatchList : List<string>
    {
        public MyMatchList() : base() { }
    }
}
