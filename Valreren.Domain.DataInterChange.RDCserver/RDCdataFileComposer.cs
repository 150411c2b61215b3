/*
 * Declares a composer class whose only member is an empty constructor.
 */
using Valreren.Domain.DataInterChange.RDCcommon;

namespace Valreren.Domain.DataInterChange.RDCserver
{
    public class RDCdataFileComposer
    {
        public RDCdataFileComposer()
        {
        }
    }
}
