/*
 * Finds a node's position in a depth-first walk of the whole tree that visits each parent before
 * its children.
 */
using System.Collections.Generic;
using Telerik.WinControls.UI;

namespace Raltalin.UI {
    public static class NavigationHelper {
        public static int GetActualNodeIndex( RadTreeView treeView, RadTreeNode node ) {
            var index = 0;
            // A node that is not found also returns 0, the same as the first root.
            return GetActualNodeIndex_Helper(ref index, treeView.Nodes, node ) ? index : 0;
        }

        static bool GetActualNodeIndex_Helper( ref int index, IEnumerable<RadTreeNode> nodes, RadTreeNode nodeToFind ) {
            foreach(var n in nodes ) {
                if ( n == nodeToFind ) return true;
                // Counting n before its children gives, for roots A (with child A1) and B, the
                // indices A=0, A1=1, B=2.
                index++;
                if ( GetActualNodeIndex_Helper( ref index, n.Nodes, nodeToFind ) ) return true;
            }
            return false;
        }
    }
}
