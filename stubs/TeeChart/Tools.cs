// Stands in for Steema TeeChart's namespace Steema.TeeChart.Tools: the app imports it but uses none of its tools, so
// it holds only this marker (a namespace exists only through a type in it).
namespace Steema.TeeChart.Tools
{
    internal static class NamespaceMarker
    {
    }
}
