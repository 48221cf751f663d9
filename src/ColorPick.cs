/*
 * Holds a list of colors set in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorPick : MonoBehaviour
{
	public List<Color> SeasonColor=new List<Color>();


}
