// Stand-in for vendor namespaces the code imports but takes nothing from.
namespace PathologicalGames
{
	internal static class PathologicalGamesPlaceholder
	{
	}
}

namespace SimpleDB
{
	internal static class SimpleDBPlaceholder
	{
	}
}

namespace Prime31
{
	internal static class Prime31Placeholder
	{
	}
}

namespace Facebook.Unity
{
	internal static class FacebookPlaceholder
	{
	}
}
