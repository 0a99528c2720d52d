using System.Collections.Generic;

namespace TeamUtility.IO
{
	/// <summary>
	/// What is saved and loaded: every configuration, and the name of the one PlayerID.One uses.
	/// </summary>
	public class SaveLoadParameters
	{
		public List<InputConfiguration> inputConfigurations = new List<InputConfiguration>();
		public string playerOneDefault;
	}
}
