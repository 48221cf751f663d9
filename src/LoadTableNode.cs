/*
 * A startup step that adds the table module and stays unfinished until that module says every
 * table has loaded.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoadTableNode : ExecuteNode
	{
		private TableModule m_TableModule = null;

		public override void OnBegin ()
		{
			Log.i("ExecuteNode:"+GetType().Name);

			m_TableModule = GameMgr.S.AddCom<TableModule> ();
		}

		/// <summary>
		/// This is polled, and the node ends only on the call where isTableLoadFinish becomes true.
		/// </summary>
		public override void OnExecute ()
		{
			isFinish = m_TableModule.isTableLoadFinish;
		}
	}
}
