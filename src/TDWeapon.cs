/*
 * Holds one row of the Weapon table as read by ReadRow, which the table class calls once per row
 * with a field map built from GetFieldHeadIndex. The properties then return the stored values
 * unchanged, and the table keys each row by id. Fields with no matching column on a row keep 0 or
 * null.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    /// <summary>
    /// One Weapon row. Name and Value are raw strings; Unlock, Pricetype and PriceNumber are read
    /// as unlockStart, type and aDNum.
    /// </summary>
    public class TDWeapon
    {
        
        private string m_Name;
        /// <summary>
        /// Value is stored as text and never converted here, so any numeric meaning is left to the
        /// caller.
        /// </summary>
        private string m_Value;
        private EInt m_Unlock = 0;
        /// <summary>
        /// The header is spelled "Pricetype" while the property is type. The header string,
        /// not the property name, is what is matched against the file.
        /// </summary>
        private EInt m_Pricetype = 0;
        private EInt m_Id = 0;
        private EInt m_PriceNumber = 0;

        public TDWeapon()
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

        public string name
        {
            get {
                return m_Name;
            }
        }


        public string value
        {
            get {
                return m_Value;
            }
        }


        public int unlockStart
        {
            get {
                return m_Unlock;
            }
        }


        public int type {
            get {
                    return m_Pricetype;
                }
        }

        public int aDNum
        {
            get {
                    return m_PriceNumber;
                }
        }

        /// <summary>
        /// Reads until MoreFieldOnRow returns -1, and each field is routed by filedIndex to one
        /// case, so a row may give its fields in whatever order the map describes.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
                // With a map of {0, 4, 5}, the fields fill m_Id, m_Pricetype and m_PriceNumber,
                // which come back as id, type and aDNum.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Name = dataR.ReadString();
                        break;
                    case 2:
                        m_Value = dataR.ReadString();
                        break;
                    case 3:
                        m_Unlock = dataR.ReadInt();
                        break;
                    case 4:
                        m_Pricetype = dataR.ReadInt();
                        break;
                    case 5:
                        m_PriceNumber = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Changing a header string here changes which file column feeds each property, without
        /// touching the property names.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(6);
            dic.Add("Id", 0);
            dic.Add("Name", 1);
            dic.Add("Value", 2);
            dic.Add("Unlock", 3);
            dic.Add("Pricetype", 4);
            dic.Add("PriceNumber", 5);
            return dic;
        }
}

}
