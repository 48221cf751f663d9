/*
 * Maps a fraction onto a list of evenly spaced colors and linearly blends the two neighbouring
 * colors it falls between. A fraction of 1 or more returns the last color.
 */
using UnityEngine;

namespace SydaTia.Game
{
  public class ColorGradientHelper
  {
    public static Color CalcualteColor(Color[] colors, float precent)
    {
      if (precent >= 1f)
      {
        return colors[colors.Length - 1];
      }

      float stepChange = 1f / (colors.Length - 1);
      // Example with three colors and 0.75: stepChange is 0.5 and step is 1, so p is 0.5, and
      // colors[1] and colors[2] are mixed half and half.
      int step = (int)(precent / stepChange);
      if (step >= colors.Length - 1)
      {
        return colors[colors.Length - 1];
      }

      float stepPrecent = stepChange * step;
      float p = (precent - stepPrecent) / stepChange;
      Color sColor = colors[step];
      Color eColor = colors[step + 1];
      float tp = 1f - p;
      float r = sColor.r * tp + eColor.r * p;
      float g = sColor.g * tp + eColor.g * p;
      float b = sColor.b * tp + eColor.b * p;
      float a = sColor.a * tp + eColor.a * p;
      return new Color(r, g, b, a);
    }
  }
}
