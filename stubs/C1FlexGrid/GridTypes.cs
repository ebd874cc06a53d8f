// Stand-in for the third-party grid C1.Win.C1FlexGrid, written for this project from what
// DrivesUserControl calls: rows, tree nodes, styles, the tree settings, enums and event types.
namespace C1.Win.C1FlexGrid
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    public enum AllowDraggingEnum { None, Columns }
    public enum AllowSortingEnum { None, SingleColumn }
    public enum FocusRectEnum { None, Light }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum SelectionModeEnum { Default, Cell, Row }
    public enum VisualStyle { Custom, System }

    /// <summary>None means the cell has no check box; the TS values are the three-state box.</summary>
    public enum CheckEnum { None, Checked, Unchecked, TSChecked, TSUnchecked, TSGrayed }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public class CellStyle
    {
        internal CellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Null means the grid's own font.</summary>
        public Font Font { get; set; }
    }

    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>();

        /// <summary>Callers add the same name on every refresh, so a known name returns its style.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style;
            if (!_styles.TryGetValue(name, out style))
                _styles[name] = style = new CellStyle(name);
            return style;
        }

        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return _styles.TryGetValue(name, out style) ? style : null;
            }
        }
    }

    public class GridTree
    {
        private readonly C1FlexGrid _grid;
        private int _column = -1;
        private Image _nodeImageCollapsed;
        private Image _nodeImageExpanded;

        internal GridTree(C1FlexGrid grid)
        {
            _grid = grid;
            LineColor = SystemColors.ControlDark;
            Indent = 16;
        }

        /// <summary>-1: no tree column.</summary>
        public int Column
        {
            get { return _column; }
            set { _column = value; _grid.Invalidate(); }
        }

        public Color LineColor { get; set; }
        public int Indent { get; set; }

        public Image NodeImageCollapsed
        {
            get { return _nodeImageCollapsed; }
            set { _nodeImageCollapsed = value; _grid.Invalidate(); }
        }

        public Image NodeImageExpanded
        {
            get { return _nodeImageExpanded; }
            set { _nodeImageExpanded = value; _grid.Invalidate(); }
        }
    }

    public class Node
    {
        private readonly Row _row;
        private int _level;
        private bool _collapsed;

        internal Node(Row row)
        {
            _row = row;
        }

        public Row Row
        {
            get { return _row; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; _row.Changed(true); }
        }

        /// <summary>A collapsed node hides the rows below it that are deeper than itself.</summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; _row.Changed(true); }
        }
    }

    public class Row
    {
        // Per cell: value, check state and image, created on first use.
        private sealed class Cell
        {
            public object Data;
            public CheckEnum Check;
            public Image Image;
        }

        private readonly Dictionary<int, Cell> _cells = new Dictionary<int, Cell>();
        private readonly C1FlexGrid _grid;
        private Node _node;
        private CellStyle _style;
        private int _height = -1;

        internal Row(C1FlexGrid grid)
        {
            _grid = grid;
            AllowEditing = true;
        }

        public int Index { get; internal set; }
        public object UserData { get; set; }
        public bool AllowEditing { get; set; }

        /// <summary>Stored unchanged, so callers can unbox what they put in.</summary>
        public object this[int col]
        {
            get
            {
                Cell cell = CellAt(col, false);
                return cell == null ? null : cell.Data;
            }
            set { CellAt(col, true).Data = value; Changed(false); }
        }

        public bool IsNode
        {
            get { return _node != null; }
            set
            {
                if (value == IsNode)
                    return;
                _node = value ? new Node(this) : null;
                Changed(true);
            }
        }

        /// <summary>Null unless IsNode.</summary>
        public Node Node
        {
            get { return _node; }
        }

        public CellStyle Style
        {
            get { return _style; }
            set { _style = value; Changed(false); }
        }

        /// <summary>-1: the collection's DefaultSize.</summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; Changed(true); }
        }

        /// <summary>Tree depth; a plain row sits below every node above it.</summary>
        internal int Level
        {
            get { return _node != null ? _node.Level : int.MaxValue; }
        }

        internal CheckEnum GetCheck(int col)
        {
            Cell cell = CellAt(col, false);
            return cell == null ? CheckEnum.None : cell.Check;
        }

        internal void SetCheck(int col, CheckEnum check)
        {
            CellAt(col, true).Check = check;
            Changed(false);
        }

        internal Image GetImage(int col)
        {
            Cell cell = CellAt(col, false);
            return cell == null ? null : cell.Image;
        }

        internal void SetImage(int col, Image image)
        {
            CellAt(col, true).Image = image;
            Changed(false);
        }

        internal void Changed(bool layout)
        {
            _grid.OnGridChanged(layout);
        }

        private Cell CellAt(int col, bool create)
        {
            Cell cell;
            if (!_cells.TryGetValue(col, out cell) && create)
                _cells[col] = cell = new Cell();
            return cell;
        }
    }

    public class RowCollection : IEnumerable
    {
        private readonly List<Row> _rows = new List<Row>();
        private readonly C1FlexGrid _grid;
        private int _defaultSize = 18;

        internal RowCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>Growing appends empty rows, shrinking drops rows from the end.</summary>
        public int Count
        {
            get { return _rows.Count; }
            set
            {
                if (value < _rows.Count)
                    RemoveRange(value, _rows.Count - value);
                while (_rows.Count < value)
                    Add();
            }
        }

        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = value; _grid.OnGridChanged(true); }
        }

        public Row this[int index]
        {
            get { return _rows[index]; }
        }

        public Row Add()
        {
            var row = new Row(_grid) { Index = _rows.Count };
            _rows.Add(row);
            _grid.OnGridChanged(true);
            return row;
        }

        public void RemoveRange(int index, int count)
        {
            _rows.RemoveRange(index, count);
            for (int i = index; i < _rows.Count; i++)
                _rows[i].Index = i;
            _grid.OnGridChanged(true);
        }

        public IEnumerator GetEnumerator()
        {
            return _rows.GetEnumerator();
        }
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle, Fixed3D }
}
