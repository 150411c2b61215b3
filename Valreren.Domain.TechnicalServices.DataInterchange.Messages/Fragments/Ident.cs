/*
 * Splits a container name into its first four characters as Prefix and the rest as Number, keeping
 * both as strings.
 */
using System.Linq;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class Ident : IIdent
    {
        string _prefix;
        string _number;

        /// <summary>
        /// A null name leaves both parts null. A non-null name shorter than four characters makes
        /// Substring throw ArgumentOutOfRangeException. For example, ABCD1234567 gives ABCD and
        /// 1234567.
        /// </summary>
        public Ident(string name)
        {
            if (name != null)
            {
                Prefix = name.Substring(0, 4);
                Number = name.Substring(4);
            }
        }

        /// <summary>
        /// Creates an Ident with both parts null.
        /// </summary>
        private Ident()
        { }

        int GetNumber(string name)
        {
            if (name == null)
                name = "DEMO1234567";
            name.Trim();
            char[] chars =
                name.SkipWhile(c => c < '/' || c > ':')
                    .ToArray();
            return int.Parse(new string(chars));
        }

        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }
}
