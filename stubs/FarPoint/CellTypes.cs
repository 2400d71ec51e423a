// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread.CellType, and the InputMan
// cell types of GrapeCity.Win.Spread.InputMan.CellType): how a cell shows and edits its value.
// Each cell type keeps its settings; the grid shows values as text.
using GrapeCity.Win.Editors;
using GrapeCity.Win.Editors.Fields;

namespace FarPoint.Win.Spread.CellType
{
    public interface ICellType { }

    public abstract class BaseCellType : ICellType { }

    public class TextCellType : BaseCellType { }

    public class ButtonCellType : BaseCellType { }

    public class ImageCellType : BaseCellType
    {
        public RenderStyle Style { get; set; }
    }

    public class CheckBoxCellType : BaseCellType { }
}

namespace GrapeCity.Win.Spread.InputMan.CellType
{
    using FarPoint.Win.Spread.CellType;

    public class GcTextBoxCellType : BaseCellType
    {
        public bool ReadOnly { get; set; }
    }

    public class GcComboBoxCellType : BaseCellType
    {
        public ListItemCollection Items { get; } = new ListItemCollection();
    }

    public class GcDateTimeCellType : BaseCellType
    {
        public DateFieldCollection Fields { get; } = new DateFieldCollection();
    }
}
