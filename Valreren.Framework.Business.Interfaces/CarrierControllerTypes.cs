namespace Valreren.Framework.Business.Interfaces
{
	public enum CarrierControllerTypes
	{
		/// <summary>
		/// Values are fixed numbers. ML2i_or_ML3 covers the case where the two cannot be told
		/// apart.
		/// </summary>
		Unknown=0, ML1=1, ML2simML1=2, ML2=3, ML2i=4, ML3=5, ML2i_or_ML3 = 6,
		// Named so by the business layer (Valreren.Business).
		ML2_DC = 7,
		ML2i_3r_secLevel1,
		ML2sim = ML2simML1,
		ML3xp = ML3,
		NaturaLINE = 11,
	}
}
