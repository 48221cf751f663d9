/*
 * Declares an empty Unity component that adds no behaviour.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CustomShaderFinder : MonoBehaviour {

    }
}
