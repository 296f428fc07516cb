// Stand-in for the SimpleJSON library: only the type this project names (JSONNode, a type argument in
// unused extension methods of ClassExtensions/MyExtensions.cs). Not the library.
namespace SimpleJSON
{
    public class JSONNode
    {
    }
}
