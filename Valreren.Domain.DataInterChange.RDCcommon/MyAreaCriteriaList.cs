/*
 * List of AreaCriteria whose items serialize under the element name Criterion in data contracts.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [System.Runtime.Serialization.CollectionDataContract(ItemName = "Criterion")]
    public class MyAreaCriteriaList : List<AreaCriteria>
    {
        public MyAreaCriteriaList() : base() { }
    }
}
