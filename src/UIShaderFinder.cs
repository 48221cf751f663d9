using UnityEngine;

/// <summary>
/// shader选择器
/// </summary>
public class UIShaderFinder : MonoBehaviour 
{
	
}
