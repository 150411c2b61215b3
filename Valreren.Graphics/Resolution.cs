/*
 * Names three screen resolutions, numbered 0 to 2 from smallest to largest.
 */
namespace Valreren.Graphics
{
	public enum Resolution
	{
		Res1024x768     = 0,
		Res1280x1024    = 1,
		Res1600x1200    = 2
	}
}
