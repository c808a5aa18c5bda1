// Stand-ins for namespaces that the scripts only name in using lines; they hold nothing.
namespace GooglePlayGames { }
namespace Stores { }
namespace UnityEngine.SocialPlatforms { }
namespace VacuumShaders.TerrainToMesh.Examples { }
