using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class StartProcessModule : AbstractStartProcess
	{
		/// <summary>
		/// Nodes run in append order, so tables load before any module reads them.
		/// </summary>
		protected override void InitExechuteContainer ()
		{
			Append (new InitEnvironmentNode ()); // Init Env for engine
			Append (new LoadTableNode ()); // Should load table before module
			Append (new InitModuleNode ());	// Init Several Modules
			Append (new LoginNode ());	// Final Login
		}
	}
}
