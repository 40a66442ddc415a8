// Stand-ins for namespaces that the game's scripts name in a using and take nothing from.
namespace UnityEngine.UI { public class Text { } }
namespace UnityEngine.SocialPlatforms { public class Social { } }
namespace UnityEngine.SocialPlatforms.GameCenter { public class GameCenterPlatform { } }
namespace DarkArtsStudios.ScreenshotCreator.Runtime { public class ScreenshotCreator { } }
