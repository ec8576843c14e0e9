// Stand-in for engine namespaces the code imports but takes nothing from.
namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementPlaceholder
	{
	}
}

namespace UnityEngine.Serialization
{
	internal static class SerializationPlaceholder
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	internal static class SocialPlatformsPlaceholder
	{
	}
}
