using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    /// <summary>
    /// Keeps the layout a grid had when it was first loaded (column order and visibility), so that
    /// "restore defaults" can put it back. Entries live as long as their grid.
    /// </summary>
    public static class GridLayoutRepository
    {
        private static readonly ConditionalWeakTable<RadGridView, List<KeyValuePair<GridViewColumn, bool>>> s_layouts =
            new ConditionalWeakTable<RadGridView, List<KeyValuePair<GridViewColumn, bool>>>();

        /// <summary>Stores the grid's current layout once; later calls keep the first one.</summary>
        public static void SaveLayout(RadGridView grid)
        {
            if (grid == null || s_layouts.TryGetValue(grid, out _)) return;
            s_layouts.Add(grid, grid.Columns.Select(c => new KeyValuePair<GridViewColumn, bool>(c, c.IsVisible)).ToList());
        }

        public static bool CanRestoreLayout(RadGridView grid) => grid != null && s_layouts.TryGetValue(grid, out _);

        /// <summary>Puts the stored columns back in their first order and visibility.</summary>
        public static void LoadLayout(RadGridView grid)
        {
            if (grid == null || !s_layouts.TryGetValue(grid, out var layout)) return;
            for (int i = 0; i < layout.Count; i++)
            {
                layout[i].Key.IsVisible = layout[i].Value;
                int index = grid.Columns.IndexOf(layout[i].Key);
                if (index >= 0 && index != i && i < grid.Columns.Count) grid.Columns.Move(index, i);
            }
        }
    }
}
