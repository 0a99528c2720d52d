/*
 * Saver contract taking a SaveLoadParameters value to save.
 */
namespace TeamUtility.IO
{
	public interface IInputSaver
	{
		void Save(SaveLoadParameters parameters);
	}
}
