/*
 * Checks two UI helpers on their own: the depth-first index the navigation helper gives a tree
 * node, and the Swedish button captions of the message box localization provider.
 */
using Raltalin.UI;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace RaltalinRedovisning.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void NodeIndexIsTheDepthFirstPositionCountingCollapsedChildren()
        {
            var tree = new RadTreeView();
            var first = new RadTreeNode("Huvudman");
            var child = new RadTreeNode("Period");
            var grandChild = new RadTreeNode("Bank");
            var second = new RadTreeNode("Utskrifter");
            child.Nodes.Add(grandChild);
            first.Nodes.Add(child);
            tree.Nodes.Add(first);
            tree.Nodes.Add(second);

            // Every node counts in depth-first order, expanded or not: root 0, its child 1, the
            // grandchild 2, the second root 3. A node outside the tree also gets 0, the same as
            // the first root.
            Assert.Equal(0, NavigationHelper.GetActualNodeIndex(tree, first));
            Assert.Equal(2, NavigationHelper.GetActualNodeIndex(tree, grandChild));
            Assert.Equal(3, NavigationHelper.GetActualNodeIndex(tree, second));
            Assert.Equal(0, NavigationHelper.GetActualNodeIndex(tree, new RadTreeNode("utanför")));
        }

        [Fact]
        public void MessageCaptionsAreSwedishAndOtherIdsFallBackToTheBaseProvider()
        {
            var provider = new MyBGRadMessageLocalizationProvider();

            Assert.Equal("Avbryt", provider.GetLocalizedString("Cancel"));
            Assert.Equal("Avbryt", provider.GetLocalizedString("Abort"));
            Assert.Equal("Ja", provider.GetLocalizedString("Yes"));
            Assert.Equal("Nej", provider.GetLocalizedString("No"));
            Assert.Equal("Försök igen", provider.GetLocalizedString("Retry"));
            // An id without a Swedish caption must return exactly what the base provider returns.
            Assert.Equal(new RadMessageLocalizationProvider().GetLocalizedString("Close"), provider.GetLocalizedString("Close"));
        }
    }
}
