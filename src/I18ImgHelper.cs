/*
 * Declares an empty Unity component that adds no behaviour.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class I18ImgHelper : MonoBehaviour
    {

    }
}
