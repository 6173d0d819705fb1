/*
 * Internal enum naming the two UI themes, light and dark.
 */
namespace DradaRex.BO
{
	enum UITheme
	{
		Light,
		Dark
	}
}
