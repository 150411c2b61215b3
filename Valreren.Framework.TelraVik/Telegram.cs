/*
 * Root of all telegrams: each one must supply its wire bytes and its own text form.
 */
using System;

namespace Valreren.Framework.TelraVik {
	[Serializable]
	abstract public class Telegram {
		public abstract byte[] Bytes();
		public abstract override string ToString();
	}
}
