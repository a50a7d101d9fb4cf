using System.Collections.Generic;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// Walks the items of a property grid: categories, properties and their expanded children.
	/// </summary>
	public static class PropertyGridExtensions
	{
		/// <summary>
		/// All grid items below the root, parents before their children; none when the grid shows
		/// nothing.
		/// </summary>
		public static IEnumerable<GridItem> EnumerateAllItems(this PropertyGrid grid)
		{
			if (grid == null || grid.SelectedGridItem == null)
				yield break;

			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;

			foreach (GridItem item in EnumerateChildren(root))
				yield return item;
		}

		private static IEnumerable<GridItem> EnumerateChildren(GridItem parent)
		{
			foreach (GridItem item in parent.GridItems)
			{
				yield return item;
				foreach (GridItem child in EnumerateChildren(item))
					yield return child;
			}
		}
	}
}
