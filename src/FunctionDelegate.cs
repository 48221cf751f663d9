/*
 * A MonoBehaviour that runs one assignable parameterless callback on every frame while that
 * callback is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FunctionDelegate : MonoBehaviour
    {
        /// <summary>
        /// Awake overwrites this, so the last instance to wake is the one stored.
        /// </summary>
        public static FunctionDelegate Instance;
        public function Function;
        void Awake()
        {
            Instance = this;
        }

        // Update is called once per frame
        void Update()
        {
            if (Function!=null)
            {
                Function();
            }
        }
       
    }

}
