using System;

namespace Ixberex
{
    /// <summary>
    /// Names the GameObject hierarchy path ("Root/Child") that holds a TMonoSingleton. When
    /// Resources holds a prefab at the same path, the singleton object is instantiated from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TMonoSingletonAttribute : Attribute
    {
        private string m_AbsolutePath;

        public TMonoSingletonAttribute(string absolutePath)
        {
            m_AbsolutePath = absolutePath;
        }

        public string absolutePath
        {
            get { return m_AbsolutePath; }
        }
    }
}
