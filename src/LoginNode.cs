/*
 * A final startup step that just logs its name and completes.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoginNode : ExecuteNode
	{
		public override void OnExecute ()
		{
			Log.i("ExecuteNode:"+GetType().Name);

			// It finishes on its first execute call.
			isFinish = true;
		}
	}
}
