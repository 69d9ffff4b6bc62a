// Stand-ins for the Facebook SDK (Facebook.Unity) and Simple Waypoint System (SWS): the game's
// files import these namespaces but call nothing from them.
namespace Facebook.Unity { }
namespace SWS { }
