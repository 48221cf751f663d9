/*
 * Holds one row of the Mission table: seven integer columns such as Size, PliesNumber,
 * AllGrassCount and DPS, plus ModelID and VideoIndex kept as raw strings. The table class builds
 * the field map from GetFieldHeadIndex and calls ReadRow once per row, after which the properties
 * only return the stored values. Nothing here relates AllGrassCount to EveryGrassCount or
 * PliesNumber; each is taken from the file as it is.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDMission
    {
        
        private string m_ModelID;
        private string m_VideoIndex;
        /// <summary>
        /// m_Id is the key the table stores the row under; a later row with the same id is dropped
        /// by the table.
        /// </summary>
        private EInt m_Id = 0;
        private EInt m_Size = 0;
        private EInt m_EveryGrassCount = 0;
        private EInt m_PliesNumber = 0;
        private EInt m_AllGrassCount = 0;
        private EInt m_DPS = 0;
        private EInt m_EffectIndex = 0;

        public TDMission()
        {

        }

        public void Reset()
        {
        }

        public int id
        {
            get {
                    return m_Id;
                }
        }

        public int size
        {
            get {
                    return m_Size;
                }
        }

        public int everyGrassCount
        {
            get {
                    return m_EveryGrassCount;
                }
        }

        public int pliesNumber
        {
            get {
                    return m_PliesNumber;
                }
        }

        public int allGrassCount
        {
            get {
                    return m_AllGrassCount;
                }
        }

        public int dPS
        {
            get {
                    return m_DPS;
                }
        }

        public string modelID {
            get {
                    return m_ModelID;
                }
        }

        public int effectIndex
        {
            get {
                    return m_EffectIndex;
                }
        }

        public string videoIndex {
            get {
                    return m_VideoIndex;
                }
        }

        /// <summary>
        /// Loops until MoreFieldOnRow returns -1, with each field index translated by filedIndex
        /// into one of the cases below. A column with no field on the row keeps 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
                // With a map of {0, 5, 6}, the row's fields go to m_Id, m_DPS and m_ModelID in
                // that order; an index outside filedIndex throws.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Size = dataR.ReadInt();
                        break;
                    case 2:
                        m_EveryGrassCount = dataR.ReadInt();
                        break;
                    case 3:
                        m_PliesNumber = dataR.ReadInt();
                        break;
                    case 4:
                        m_AllGrassCount = dataR.ReadInt();
                        break;
                    case 5:
                        m_DPS = dataR.ReadInt();
                        break;
                    case 6:
                        m_ModelID = dataR.ReadString();
                        break;
                    case 7:
                        m_EffectIndex = dataR.ReadInt();
                        break;
                    case 8:
                        m_VideoIndex = dataR.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// The capacity 9 equals the number of entries; the keys are header names and the values
        /// are the case labels in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(9);
            dic.Add("Id", 0);
            dic.Add("Size", 1);
            dic.Add("EveryGrassCount", 2);
            dic.Add("PliesNumber", 3);
            dic.Add("AllGrassCount", 4);
            dic.Add("DPS", 5);
            dic.Add("ModelID", 6);
            dic.Add("EffectIndex", 7);
            dic.Add("VideoIndex", 8);
            return dic;
        }
}

}
