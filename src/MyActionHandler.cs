/*
 * Pairs a key code with a Run callback in a small mutable holder. The setters return the same
 * instance so calls can be chained, and the getters expose the two public fields.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class MyActionHandler {

        /// <summary>
        /// Creat is an instance method, so it needs an existing handler. It returns a separate new
        /// one with the default key and a null callback.
        /// </summary>
        public MyActionHandler Creat()
        {
            return new MyActionHandler();
        }

        public KeyCode keyCode;

        public Run keycodeRun;

        public KeyCode currentKey
        {
            get
            {
                return keyCode;
            }
        }

        public Run currentAction
        {
            get
            {
                return keycodeRun;
            }
        }

        public MyActionHandler BingingKeyValue(KeyCode key, Run value)
        {
            keyCode = key;
            keycodeRun = value;
            return this;
        }

        public MyActionHandler ReplaceKey(KeyCode key)
        {
            keyCode = key;
            return this;
        }

        public MyActionHandler ReplaceValue(Run value)
        {
            keycodeRun = value;
            return this;
        }
    }
}
