/*
 * Stores setting strings by key, with read, write and delete operations.
 */
namespace DradaRex.BO
{
	public interface ISettingsStorage
	{
		string GetValue(string key);
		void SetValue(string key, string value);
		void DeleteValue(string key);
	}
}
