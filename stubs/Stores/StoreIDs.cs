// Stand-in for the store identifiers of the game's store plug-in: which store the build is for.
namespace Stores
{
	public enum StoreIDs { AppleStore = 1, PlayStore = 2 }
}
