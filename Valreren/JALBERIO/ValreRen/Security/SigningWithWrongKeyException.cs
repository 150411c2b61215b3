using System;

namespace JALBERIO.ValreRen.Security
{
	/// <summary>
	/// A document was signed with a key whose signature the built-in public key does not verify.
	/// </summary>
	[Serializable]
	public class SigningWithWrongKeyException : Exception
	{
		public SigningWithWrongKeyException() : base ("The document was signed with a key that does not match the built-in public key")
		{}
	}
}
