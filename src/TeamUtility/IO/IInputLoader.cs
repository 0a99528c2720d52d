/*
 * Loader contract: load all saved parameters, or one configuration by name.
 */
using UnityEngine;

namespace TeamUtility.IO
{
	public interface IInputLoader
	{
		SaveLoadParameters Load();
		InputConfiguration LoadSelective(string inputConfigName);
	}
}
