/*
 * Plain pair of double coordinates, both defaulting to zero when omitted.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public struct BigVector2
    {
	    public double x;
	    public double y;
	    public BigVector2(double X = 0, double Y = 0)
	    {
		    x = X;
		    y = Y;
	    }
    }
}
