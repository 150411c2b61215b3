/*
 * Numbers the system color elements 0 to 30 and adds ColorFirst and ColorLast as range bounds, so
 * code can loop over the elements by value.
 */
namespace Valreren.Graphics
{
	using System.Drawing;

	public enum ColorElement
	{
		/// <summary>
		/// Shares value 0 with ColorScrollBar, so it is not a separate element; a loop from here
		/// while below ColorLast visits 31 values.
		/// </summary>
		ColorFirst          =  0,

		ColorScrollBar      =  0,
		ColorBackground     =  1,
		ColorActiveCaption  =  2,
		ColorInactiveCaption         =  3, 
		ColorMenu                    =  4,
		ColorWindow                  =  5,
		ColorWindowFrame             =  6,
		ColorMenuText                =  7,
		ColorWindowText              =  8,
		ColorCaptionText             =  9,
		ColorActiveBorder            = 10,
		ColorInactiveBorder          = 11,
		ColorAppWorkspace            = 12,
		ColorHighlight               = 13,
		ColorHighlightText           = 14,
		ColorBtnFace                 = 15,
		ColorBtnShadow               = 16,
		ColorGrayText                = 17,
		ColorBtnText                 = 18,
		ColorInactiveCaptionText     = 19,
		ColorBtnHighlight            = 20,
		Color3DShadow                = 21,
		Color3DLight                 = 22,
		ColorInfoText                = 23,
		ColorInfoBK                  = 24,
		Color25                      = 25,
		ColorHotLight                = 26,
		ColorGradientActiveCaption   = 27,
		ColorGradientInactiveCaption = 28,
		ColorMenuHighlight           = 29,
		ColorMenuBar                 = 30,
		/// <summary>
		/// One past ColorMenuBar, so it marks the end of the range rather than naming an element.
		/// </summary>
		ColorLast                    = 31
	}
}
