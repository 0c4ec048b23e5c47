// Plain stand-in for the MiniJSON script: only its namespace is used (the callers' using MiniJSON).
namespace MiniJSON
{
	static class NamespaceOnly
	{
	}
}
