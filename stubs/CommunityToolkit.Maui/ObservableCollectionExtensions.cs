// Stand-in for CommunityToolkit.Maui.Core (namespace CommunityToolkit.Maui.Core.Extensions): the
// app imports this namespace but calls none of its members, so it holds nothing.
namespace CommunityToolkit.Maui.Core.Extensions;

static class ObservableCollectionExtensions
{
}
