/*
 * Holds one row of the skin table, with an id, an icon, a name and a model id string. It also
 * carries an unlock value, an integer effect index and a video index, the last kept as a string.
 * ReadRow fills the fields through the loader's column-to-slot array, using the slots from
 * GetFieldHeadIndex. lstModelIds splits the model id string on "|" the first time it is read and
 * caches the result.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>皮肤表（模型表）</para>
	/// </summary>
	public class TDSkinItem
	{
		public TDSkinItem(){}
		/// <summary>
		/// Stays null until lstModelIds is first read.
		/// </summary>
		private List<string> m_LstModelIds;
		EInt m_Id  = 0;
		EInt m_EffectIndex  = 0;
		string m_Icon;
		string m_Name;
		string m_ModelID;
		string m_UnlockInit;
		string m_VideoIndex;

		public List<string> lstModelIds
		{
			// The list is built once from m_ModelID with "|" as separator. Later reads return the
			// same list, so a later change to m_ModelID, such as another ReadRow on this object,
			// is not reflected. Reading it before ReadRow splits a null model id.
			get {
				if (m_LstModelIds == null) {
					m_LstModelIds = Ixberex.Helper.String2ListString (m_ModelID, "|");
				}
				return m_LstModelIds;
			}
		}

		public void Reset () {}

		/// <summary>
		/// <para>唯一ID</para>
		/// </summary>
		public int id { get { return m_Id;}}

		/// <summary>
		/// <para>image图片 </para>
		/// </summary>
		public string icon { get { return m_Icon;}}

		/// <summary>
		/// <para>名称</para>
		/// </summary>
		public string name { get { return m_Name;}}

		/// <summary>
		/// <para>模型的ID 多个模型用分割符 “|”</para>
		/// </summary>
		public string modelID { get { return m_ModelID;}}

		/// <summary>
		/// <para>初始解锁方式类型 （小于等于0获得道具）视频 &gt; 0</para>
		/// </summary>
		public string unlockInit { get { return m_UnlockInit;}}

		/// <summary>
		/// <para>视频类型</para>
		/// </summary>
		public int effectIndex { get { return m_EffectIndex;}}

		/// <summary>
		/// <para>视频索引</para>
		/// </summary>
		public string videoIndex { get { return m_VideoIndex;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// Reads columns until MoreFieldOnRow returns -1. Slot 5 is the only integer besides
			// the id.
			int fieldIndex = 0;
			while((fieldIndex = dataR.MoreFieldOnRow())!=-1)
			{
				switch (filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt ();
					break;
				case 1:
					m_Icon = dataR.ReadString ();
					break;
				case 2:
					m_Name = dataR.ReadString ();
					break;
				case 3:
					m_ModelID = dataR.ReadString ();
					break;
				case 4:
					m_UnlockInit = dataR.ReadString ();
					break;
				case 5:
					m_EffectIndex = dataR.ReadInt ();
					break;
				case 6:
					m_VideoIndex = dataR.ReadString ();
					break;
				}
			}
		}

		/// <summary>
		/// Keep these slots aligned with the case labels in ReadRow.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(7);
			dict.Add ("Id", 0);
			dict.Add ("Icon", 1);
			dict.Add ("Name", 2);
			dict.Add ("ModelID", 3);
			dict.Add ("UnlockInit", 4);
			dict.Add ("EffectIndex", 5);
			dict.Add ("VideoIndex", 6);
			return dict;
		}
	}
}
