using System;

namespace BelnoRen
{
	public partial class FlashingGridBase
	{
		/// <summary>
		/// Using HLS and RGB values.
		/// </summary>
		private struct HLSRGB
		{
			#region Properties

			/// <summary>
			/// Gets or sets the red.
			/// </summary>
			/// <value>The red.</value>
			public int Red
			{
				get { return red; }
				set 
				{
					red = value;
					UpdateHLS();
				}
			}

			/// <summary>
			/// Gets or sets the green.
			/// </summary>
			/// <value>The green.</value>
			public int Green
			{
				get { return green; }
				set
				{
					green = value;
					UpdateHLS();
				}
			}

			/// <summary>
			/// Gets or sets the blue.
			/// </summary>
			/// <value>The blue.</value>
			public int Blue
			{
				get { return blue; }
				set
				{
					blue = value;
					UpdateHLS();
				}
			}

			/// <summary>
			/// Gets or sets the luminance.
			/// </summary>
			/// <value>The darkness.</value>
			public float Luminance
			{
				get { return luminance; }
				set 
				{
					luminance = value;
					UpdateRGB();
				}
			}

			/// <summary>
			/// Gets or sets the hue.
			/// </summary>
			/// <value>The hue.</value>
			public float Hue
			{
				get { return hue; }
				set
				{
					hue = value;
					UpdateRGB();
				}
			}

			/// <summary>
			/// Gets or sets the saturation.
			/// </summary>
			/// <value>The saturation.</value>
			public float Saturation
			{
				get { return saturation; }
				set
				{
					// This checks the current saturation rather than the new value, so an
					// out-of-range value is stored and the next assignment throws.
					if ((saturation < 0.0f) || (saturation > 1.0f))
					{
						throw new ArgumentOutOfRangeException("Saturation", "Saturation must be between 0.0 and 1.0");
					}

					saturation = value;
					UpdateRGB();
				}
			}

			#endregion

			#region Construction

			/// <summary>
			/// Inits the struct from a HLS value.
			/// </summary>
			/// <param name="hue">The hue.</param>
			/// <param name="luminance">The luminance.</param>
			/// <param name="saturation">The saturation.</param>
			public HLSRGB(float hue, float luminance, float saturation)
			{
				red = 0;
				green = 0;
				blue = 0;
				
				this.hue = hue;
				this.luminance = luminance;
				this.saturation = saturation;

				UpdateRGB();
			}

			/// <summary>
			/// Inits the struct from a RGB value.
			/// </summary>
			/// <param name="red">The red.</param>
			/// <param name="green">The green.</param>
			/// <param name="blue">Color of the blue.</param>
			public HLSRGB(int red, int green, int blue)
			{
				hue = 0;
				luminance = 0;
				saturation = 0;
				
				this.red = red;
				this.green = green;
				this.blue = blue;
				
				UpdateHLS();
			}

			#endregion

			#region Update Methods

			/// <summary>
			/// Updates the HLS part with values from RGB part.
			/// </summary>
			private void UpdateHLS()
			{
				// Calculate the color components
				int maxColor = Math.Min(red, Math.Min(green, blue));
				// The variable names are swapped: maxColor holds the smallest channel and minColor
				// the largest.
				int minColor = Math.Max(red, Math.Max(green, blue));
				float delta = minColor - maxColor;
				float sum = minColor + maxColor;

				// Calculate darkness
				luminance = sum / 510;

				// We are dealing with a gray-scale color
				if (minColor == maxColor)
				{
					saturation = 0;
					hue = 0;
				}
				else
				{
					float delta_r = (minColor - red) / delta;
					float delta_g = (minColor - green) / delta;
					float delta_b = (minColor - blue) / delta;

					// Calculate saturation
					saturation = (luminance <= 0.5f) ? (delta / sum) : (delta / (510 - sum));

					// Calculate hue
					if (red == minColor)
					{
						hue = 6 + delta_b - delta_g;
					}
					if (green == minColor)
					{
						hue = 2 + delta_r - delta_b;
					}
					if (blue == minColor)
					{
						hue = 4 + delta_g - delta_r;
					}

					// Hue is calculated in sixths of the circle and scaled to degrees; a
					// red-dominant colour can give 360 or more before the wrap.
					hue *= 60;
					if (hue > 360)
					{
						hue -= 360;
					}
				}
			}

			/// <summary>
			/// Updates the RGB part with values from HLS part.
			/// </summary>
			private void UpdateRGB()
			{
				// Achromatic variable
				if (saturation == 0)
				{
					red = (int)(luminance * 255);
					green = red;
					blue = red;
				}
				else
				{
					float rm1;
					float rm2;

					// Get the secondary magnitude
					if (luminance <= 0.5f)
					{
						rm2 = luminance + luminance * saturation;
					}
					else
					{
						rm2 = luminance + saturation - luminance * saturation;
					}

					// Get the primary magnitude
					rm1 = 2.0f * luminance - rm2;

					// Calculate Red, Green and Blue
					red = ToRGB1(rm1, rm2, hue + 120);
					green = ToRGB1(rm1, rm2, hue);
					blue = ToRGB1(rm1, rm2, hue - 120);
				}
			}

			#endregion

			/// <summary>
			/// Converts to RGB (one value at a time) from the given values.
			/// </summary>
			/// <param name="rm1">The RM1.</param>
			/// <param name="rm2">The RM2.</param>
			/// <param name="rh">The RH.</param>
			/// <returns>The RGB value for the given HSL value.</returns>
			private int ToRGB1(float rm1, float rm2, float rh)
			{
				// Hue is wrapped by one turn only, so the offsets of ±120 from UpdateRGB stay
				// within range.
				if (rh > 360)
					rh -= 360;
				else if (rh < 0)
					rh += 360;
				
				// Piecewise HLS ramp: it rises over 0 to 60, holds at rm2 up to 180, falls up to
				// 240, and stays at rm1 after that.
				if (rh < 60)
					rm1 = rm1 + (rm2 - rm1) * rh / 60;
				else if (rh < 180)
					rm1 = rm2;
				else if (rh < 240)
					rm1 = rm1 + (rm2 - rm1) * (240 - rh) / 60;

				return (int)(rm1 * 255);
			}

			#region Member variables

			private int red;
			private int green;
			private int blue;
			private float hue;
			private float luminance;
			private float saturation;

			#endregion
		}
	}
}
