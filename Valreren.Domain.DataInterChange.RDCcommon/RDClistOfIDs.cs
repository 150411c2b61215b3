/*
 * Holds a list of container ID strings with a flag and an update time, serializable through data
 * contracts. MyIDList gives each list item the element name ID. GetListForDisplay lays the IDs out
 * as text, four to a line.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [CollectionDataContract(ItemName = "ID")]
    public class MyIDList : List<string>
    {
    }

    [Serializable]
    [DataContract]
    public class RDClistOfIDs
    {
        /// <summary>
        /// Starts as an empty list, so a new instance gives an empty display string; the setter
        /// accepts any list, null included.
        /// </summary>
        private MyIDList m_ListOfIDs = new MyIDList();

        [DataMember]
        public MyIDList ListOfIDs
        {
            get { return m_ListOfIDs; }
            set { m_ListOfIDs = value; }
        }

        private bool m_IsNew;
        [DataMember]
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }

        private DateTime m_LastUpdateTime;
        [DataMember]
        public DateTime LastUpdateTime
        {
            get { return m_LastUpdateTime; }
            set { m_LastUpdateTime = value; }
        }

        /// <summary>
        /// A plain instance is marked not new, with DateTime.MinValue standing for no update.
        /// </summary>
        public RDClistOfIDs()
        {
            IsNew = false;
            LastUpdateTime = DateTime.MinValue;
        }

        /// <summary>
        /// The given list is kept as is, not copied, and the update time is taken from ValrerenTime.
        /// </summary>
        public RDClistOfIDs(MyIDList listOfIDs)
        {
            ListOfIDs = listOfIDs;
            IsNew = true;
            LastUpdateTime = ValrerenTimeHandling.ValrerenTime.Now;
        }

        /// <summary>
        /// Puts a tab after each ID and a newline after every fourth. Example: IDs A, B, C, D, E
        /// give A\tB\tC\tD\nE\t, so the text ends with a tab, or with a newline when the count is a
        /// multiple of four. Each += builds a new string.
        /// </summary>
        public string GetListForDisplay()
        {
            if (ListOfIDs.Count == 0)
                return string.Empty;
    
            string listString = string.Empty;
            int outputInLine = 0;
            foreach (string id in ListOfIDs)
            {
                listString += id;
                outputInLine++;
                if (outputInLine < 4)
                    listString += '\t';
                else
                {
                    listString += '\n';
                    outputInLine = 0;
                }
            }
            return listString;
        }
    }
}
