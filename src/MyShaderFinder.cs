using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// shader选择器
	/// </summary>
	public class MyShaderFinder : MonoBehaviour 
	{
		
	}
}
