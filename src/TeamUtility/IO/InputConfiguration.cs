using System.Collections.Generic;

namespace TeamUtility.IO
{
	/// <summary>
	/// A named set of axes; MyInput reads and edits the list in place.
	/// </summary>
	public class InputConfiguration
	{
		public string name;
		public List<AxisConfiguration> axes = new List<AxisConfiguration>();
	}
}
