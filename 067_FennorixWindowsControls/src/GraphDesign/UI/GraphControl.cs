using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Fennorix.Windows.Controls.GraphDesign.Configuration;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
using Qframework.Common;
using Qframework.Common.Forms.PropertyGridUtilities;

namespace Fennorix.Windows.Controls.GraphDesign.UI
{
    /// <summary>The shapes a canvas shows.</summary>
    public class GraphAbstract
    {
        public ShapeCollection Shapes { get; } = new ShapeCollection();
    }

    /// <summary>
    /// The canvas of the graph designer: draws the shapes and their connections, selects, moves, resizes, connects,
    /// deletes, copies and pastes shapes, with undo and redo of each change, and prints or saves the drawing.
    /// </summary>
    public class GraphControl : ScrollableControl, IGraphSite
    {
        private const float ConnectorHitRadius = 6;
        /// <summary>
        /// The clipboard is static, so it is shared by every canvas in the process. A copy made in
        /// one canvas can be pasted into another.
        /// </summary>
        private static byte[] _clipboard;

        private readonly GraphAbstract _abstract = new GraphAbstract();
        private readonly UndoRedoHistory _history = new UndoRedoHistory();
        private readonly ShapeSummaryCollection _stepSummaries = new ShapeSummaryCollection();
        private float _zoom = 1f;
        private PointF _dragStart;
        private PointF _lastDrag;
        private Connector _connectingFrom;
        private PointF _connectingTo;
        private Shape _resizing;
        private Point _resizeGrip;
        private RectangleF _resizeStart;
        private bool _moving;
        private RectangleF? _rubberBand;
        private Connection _selectedConnection;

        public GraphControl()
        {
            // Double-buffered painting done wholly in OnPaint avoids flicker while dragging.
            // ResizeRedraw repaints the canvas when it is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
        }

        public event EventHandler<EventArgs<float>> ZoomChanged;
        public event EventHandler<EventArgs<IShapeContainer>> EditingInnerShapes;
        public event EventHandler CopyShape;
        public event EventHandler<DeletingShapesEventArgs> DeletingShapes;
        public event EventHandler ShowStepsScopeForm;
        public event EventHandler<EventArgs<Shape>> ShapeAdded;
        public event EventHandler<EventArgs<Shape>> ShapeRemoved;
        public event EventHandler<EventArgs<Shape>> ShapePropertyChanged;
        public event EventHandler<EventArgs<bool>> CopyCutEnabled;
        public event EventHandler<EventArgs<bool>> DeleteEnabled;
        public event PaintEventHandler Painting;
        public event EventHandler<ShapesCopyPastedEventArgs> ShapesCopyPasted;
        public event EventHandler<EventArgs<PropertyBag>> ShowItemProperties;
        public event EventHandler<EventArgs<PropertyBag[]>> ShowItemsProperties;

        public GraphAbstract Abstract => _abstract;
        public UndoRedoHistory History => _history;
        public ShapeSummaryCollection StepSummaries => _stepSummaries;

        public bool AllowAddConnection { get; set; } = true;
        public bool AllowAddShape { get; set; } = true;
        public bool AllowDeleteShape { get; set; } = true;
        public bool AllowMoveShape { get; set; } = true;
        public int AutomataPulse { get; set; }
        public Color BackgroundColor { get => BackColor; set => BackColor = value; }
        public CanvasBackgroundType BackgroundType { get; set; }
        public ConnectionEnd DefaultConnectionEnd { get; set; } = ConnectionEnd.Arrow;
        public bool DoTrack { get; set; }
        public bool EnableContextMenu { get; set; }
        public bool EnableLayout { get; set; }
        public string FileName { get; set; }
        public GraphGraphicConfiguration GraphicConfiguration { get; set; } = new GraphGraphicConfiguration();
        public GraphLayoutAlgorithm GraphLayoutAlgorithm { get; set; }
        public bool ReadOnly { get; set; }
        public bool ReadOnlyGraphStructure { get; set; }
        public bool SnapToGrid { get; set; }
        public bool WorkletMode { get; set; }
        public Guid WorkletId { get; set; }

        /// <summary>Where the mouse last went down, in graph coordinates.</summary>
        public PointF MouseDownPoint { get; private set; }

        public float Zoom
        {
            get { return _zoom; }
            set
            {
                // Zero and negative values are ignored because ToGraph divides by the zoom.
                // Setting the current value again raises no event and causes no repaint.
                if (value <= 0 || value == _zoom) return;
                _zoom = value;
                UpdateScrollSize();
                Invalidate();
                ZoomChanged?.Invoke(this, new EventArgs<float>(value));
            }
        }

        public bool IsPasteEnabled => _clipboard != null && !ReadOnly && !ReadOnlyGraphStructure;

        /// <summary>
        /// A new list is built on every call, in collection order, which is also drawing order.
        /// </summary>
        public List<Shape> SelectedShapes => _abstract.Shapes.Where(s => s.IsSelected).ToList();

        private bool CanEditStructure => !ReadOnly && !ReadOnlyGraphStructure;

        #region Shapes

        /// <summary>Registers a shape class for the toolbox and for AddShapeAndHistory.</summary>
        public void AddStepSummary(object instance, bool visible)
        {
            ShapeSummary summary = ((Shape)instance).GetStepSummary();
            summary.Visible = visible;
            // A class registered again under the same key replaces the earlier summary.
            _stepSummaries[summary.ShapeKey] = summary;
        }

        public void AddShape(Shape shape)
        {
            shape.Site = this;
            _abstract.Shapes.Add(shape);
            ShapeAdded?.Invoke(this, new EventArgs<Shape>(shape));
        }

        /// <summary>Creates the shape registered under a key at a point, as one undoable change; null when shapes
        /// cannot be added or the key is unknown.</summary>
        public Shape AddShapeAndHistory(string shapeKey, PointF location)
        {
            // The key must have been registered through AddStepSummary first.
            if (!AllowAddShape || !CanEditStructure || shapeKey == null || !_stepSummaries.TryGetValue(shapeKey, out ShapeSummary summary)) return null;
            var shape = (Shape)Activator.CreateInstance(summary.ShapeType);
            shape.ShapeKey = summary.ShapeKey;
            shape.Site = this;
            // The shape is initialized and placed before AddShape, so ShapeAdded handlers see a
            // finished shape.
            shape.Initialize(summary.InitializationData);
            shape.Location = Snap(location);
            AddShape(shape);
            // The shape is already added, so the action is recorded without running its Redo.
            // MoveShapes and Delete, by contrast, apply their change through Redo.
            _history.Add(new ShapesAction(_abstract.Shapes, new[] { shape }, true));
            return shape;
        }

        public void Clear()
        {
            _abstract.Shapes.Clear();
            _selectedConnection = null;
            Invalidate();
        }

        public void RaiseEditingInnerShapes(IShapeContainer container)
        {
            EditingInnerShapes?.Invoke(this, new EventArgs<IShapeContainer>(container));
        }

        public void RaiseShapePropertyChanged(Shape shape)
        {
            ShapePropertyChanged?.Invoke(this, new EventArgs<Shape>(shape));
            Invalidate();
        }

        /// <summary>Joins two connectors as one undoable change; null when either end refuses it.</summary>
        public Connection Connect(Connector from, Connector to)
        {
            // To is null when the mouse is released away from any connector. A shape cannot be
            // connected to itself.
            if (from == null || to == null || from.BelongsTo == to.BelongsTo || !from.AcceptsOutput || !to.AcceptsInput) return null;
            // A connector that allows only one connection refuses a second one.
            if (!from.AllowMultipleConnections && from.Connections.Count > 0) return null;
            Connection connection = from.ConnectTo(to);
            connection.LineEnd = DefaultConnectionEnd;
            connection.LinePath = GraphicConfiguration.DefaultConnectionPath;
            _history.Add(new ConnectionAction(connection, true));
            Invalidate();
            return connection;
        }

        /// <summary>Moves shapes by an offset as one undoable change.</summary>
        public void MoveShapes(IEnumerable<Shape> shapes, SizeF offset)
        {
            var action = new MoveShapesAction(shapes, offset);
            // The action applies the move itself, so the shapes must still be at their starting
            // place when this is called.
            action.Redo();
            _history.Add(action);
            Invalidate();
        }

        #endregion

        #region Selection

        public void Deselect()
        {
            foreach (Shape shape in _abstract.Shapes) shape.IsSelected = false;
            if (_selectedConnection != null) _selectedConnection.IsSelected = false;
            _selectedConnection = null;
            OnSelectionChanged();
        }

        public void SelectShape(Shape shape, bool select)
        {
            shape.IsSelected = select;
            OnSelectionChanged();
        }

        public void SelectAll()
        {
            foreach (Shape shape in _abstract.Shapes) shape.IsSelected = true;
            OnSelectionChanged();
        }

        public void CenterOnShape(Shape shape)
        {
            // Graph coordinates are scaled to scroll pixels. For example, a 100×50 shape at
            // 100,100 with zoom 2 has its centre at 300,250. In a 400×300 client area that scrolls
            // to 100,100.
            var center = new Point((int)((shape.X + shape.Width / 2) * _zoom), (int)((shape.Y + shape.Height / 2) * _zoom));
            AutoScrollPosition = new Point(Math.Max(0, center.X - ClientSize.Width / 2), Math.Max(0, center.Y - ClientSize.Height / 2));
            Invalidate();
        }

        private void OnSelectionChanged()
        {
            List<Shape> selected = SelectedShapes;
            CopyCutEnabled?.Invoke(this, new EventArgs<bool>(selected.Count > 0 && CanEditStructure));
            DeleteEnabled?.Invoke(this, new EventArgs<bool>((selected.Count > 0 || _selectedConnection != null) && CanEditStructure));
            // One selected shape sends its bag, several send an array, and none sends neither
            // event.
            if (selected.Count == 1) ShowItemProperties?.Invoke(this, new EventArgs<PropertyBag>(selected[0].PropertyBag));
            else if (selected.Count > 1) ShowItemsProperties?.Invoke(this, new EventArgs<PropertyBag[]>(selected.Select(s => s.PropertyBag).ToArray()));
            Invalidate();
        }

        #endregion

        #region Edit

        public void Undo()
        {
            _history.Undo();
            Invalidate();
        }

        public void Redo()
        {
            _history.Redo();
            Invalidate();
        }

        /// <summary>Deletes the selected connection, or the selected shapes with their connections.</summary>
        public void Delete()
        {
            if (!CanEditStructure) return;
            if (_selectedConnection != null)
            {
                // The connection is removed here and then recorded as a removal, without calling
                // Redo.
                _selectedConnection.Remove();
                _history.Add(new ConnectionAction(_selectedConnection, false));
                _selectedConnection = null;
                Invalidate();
                return;
            }

            List<Shape> selected = SelectedShapes;
            if (!AllowDeleteShape || selected.Count == 0) return;
            var args = new DeletingShapesEventArgs(selected);
            // Handlers can cancel the delete, and then nothing is removed or recorded.
            DeletingShapes?.Invoke(this, args);
            if (args.Cancel) return;
            var action = new ShapesAction(_abstract.Shapes, selected, false);
            action.Redo();
            _history.Add(action);
            foreach (Shape shape in selected) ShapeRemoved?.Invoke(this, new EventArgs<Shape>(shape));
            OnSelectionChanged();
        }

        /// <summary>Keeps a copy of the selected shapes and the connections among them.</summary>
        public void Copy()
        {
            List<Shape> selected = SelectedShapes;
            if (selected.Count == 0) return;
            // The whole collection is cloned so that the copies keep their connections to each
            // other. The selection flag is serialized, so the copies of the selected shapes are
            // found by IsSelected.
            var copy = SerializationUtility.CloneObject(_abstract.Shapes);
            ShapeCollection shapes = new ShapeCollection(copy.Where(s => s.IsSelected));
            foreach (Connection connection in shapes.GetConnections())
            {
                // Connections that reach an unselected shape are cut from the copy, so a paste
                // never links to shapes outside it.
                if (!shapes.Contains(connection.From.BelongsTo) || !shapes.Contains(connection.To.BelongsTo)) connection.Remove();
            }

            // The shapes are kept as bytes, so later edits to the originals do not change the
            // clipboard.
            _clipboard = SerializationUtility.ObjectToBytes(shapes);
            CopyShape?.Invoke(this, EventArgs.Empty);
        }

        public void Cut()
        {
            Copy();
            // If Delete is refused or cancelled, the copy still stands.
            Delete();
        }

        /// <summary>Adds the copied shapes, moved aside, with new ids for them and their connections.</summary>
        public void Paste()
        {
            if (!IsPasteEnabled) return;
            // Each paste deserializes again, so pasting twice gives two independent sets of
            // shapes.
            var shapes = (ShapeCollection)SerializationUtility.BytesToObject(_clipboard);
            var guids = new GuidCopyManager();
            // The old-to-new id mapping is passed to ShapesCopyPasted handlers.
            foreach (Shape shape in shapes) shape.Id = guids.GetCopiedId(shape.Id);
            foreach (Connection connection in shapes.GetConnections()) connection.Id = guids.GetCopiedId(connection.Id);
            shapes.RelocateShapesCoordinates(PointF.Empty, new PointF(20, 20));
            // Existing shapes are deselected. The pasted shapes keep the selection flag they were
            // copied with, so they end up as the only ones selected. Their tracker is built at
            // paint time.
            Deselect();
            shapes.InitShapes(this, false);
            foreach (Shape shape in shapes) AddShape(shape);
            _history.Add(new ShapesAction(_abstract.Shapes, shapes, true));
            ShapesCopyPasted?.Invoke(this, new ShapesCopyPastedEventArgs(shapes, guids));
            OnSelectionChanged();
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The translate is applied before the scale, so the scroll offset stays in screen
            // pixels while the graph is scaled. ToGraph reverses both steps.
            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(_zoom, _zoom);
            PaintGraph(e.Graphics);
            if (_connectingFrom != null)
                e.Graphics.DrawLine(Pens.Gray, _connectingFrom.Location, _connectingTo);
            if (_rubberBand.HasValue)
                using (var pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dot })
                    e.Graphics.DrawRectangle(pen, _rubberBand.Value.X, _rubberBand.Value.Y, _rubberBand.Value.Width, _rubberBand.Value.Height);
            // The transform is restored before Painting, so handlers draw in unscaled client
            // coordinates.
            e.Graphics.Restore(state);
            Painting?.Invoke(this, e);
        }

        private void PaintGraph(Graphics g)
        {
            // The check for a positive grid size keeps the loops below from never ending.
            if (GraphicConfiguration.ShowGrid && GraphicConfiguration.GridSize > 0)
            {
                SizeF size = GetGraphSize();
                for (float x = 0; x < size.Width; x += GraphicConfiguration.GridSize)
                    for (float y = 0; y < size.Height; y += GraphicConfiguration.GridSize)
                        g.FillRectangle(Brushes.LightGray, x, y, 1, 1);
            }

            PaintSwimLines(g);
            _abstract.Shapes.Paint(g);
        }

        private void PaintSwimLines(Graphics g)
        {
            SizeF size = GetGraphSize();
            float x = 0, y = 0;
            foreach (SwimLine line in GraphicConfiguration.VerticalSwimLines)
            {
                g.DrawRectangle(Pens.Gray, x, 0, line.Width, size.Height);
                g.DrawString(line.Text ?? string.Empty, Font, Brushes.Gray, x + 4, 4);
                x += line.Width;
            }

            foreach (SwimLine line in GraphicConfiguration.HorizontalSwimLines)
            {
                g.DrawRectangle(Pens.Gray, 0, y, size.Width, line.Width);
                g.DrawString(line.Text ?? string.Empty, Font, Brushes.Gray, 4, y + 4);
                y += line.Width;
            }
        }

        private SizeF GetGraphSize()
        {
            RectangleF r = _abstract.Shapes.ShapesRectangle;
            // The graph is at least 500×500, with 50 units of margin past the furthest shape. For
            // example, shapes reaching 800,300 give 850×500.
            return new SizeF(Math.Max(r.Right + 50, 500), Math.Max(r.Bottom + 50, 500));
        }

        private void UpdateScrollSize()
        {
            SizeF size = GetGraphSize();
            // The scroll area is in screen pixels, so it is scaled by the zoom.
            AutoScrollMinSize = new Size((int)(size.Width * _zoom), (int)(size.Height * _zoom));
        }

        /// <summary>Draws the whole graph on a white or coloured bitmap.</summary>
        public Bitmap GenerateGraphImage(Color background)
        {
            SizeF size = GetGraphSize();
            var bitmap = new Bitmap((int)size.Width, (int)size.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(background);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                PaintGraph(g);
            }

            return bitmap;
        }

        public void SaveImage(string path)
        {
            using (Bitmap bitmap = GenerateGraphImage(Color.White))
                bitmap.Save(path, ImageFormat.Png);
        }

        /// <summary>Prints the graph on one page, scaled down to fit its margins.</summary>
        public void PrintCanvas(object sender, PrintPageEventArgs e)
        {
            using (Bitmap bitmap = GenerateGraphImage(Color.White))
            {
                Rectangle margins = e.MarginBounds;
                // The image is shrunk to fit but never enlarged, and it keeps its aspect ratio.
                // For example, a 1000×500 image in 650×900 margins is scaled by 0.65.
                float scale = Math.Min(1f, Math.Min((float)margins.Width / bitmap.Width, (float)margins.Height / bitmap.Height));
                e.Graphics.DrawImage(bitmap, margins.X, margins.Y, bitmap.Width * scale, bitmap.Height * scale);
            }

            e.HasMorePages = false;
        }

        #endregion

        #region Mouse

        private PointF ToGraph(Point p)
        {
            // This is the inverse of the OnPaint transform. AutoScrollPosition is negative once
            // the canvas is scrolled, so subtracting it adds the scroll distance.
            return new PointF((p.X - AutoScrollPosition.X) / _zoom, (p.Y - AutoScrollPosition.Y) / _zoom);
        }

        private PointF Snap(PointF p)
        {
            if (!SnapToGrid || GraphicConfiguration.GridSize <= 0) return p;
            float grid = GraphicConfiguration.GridSize;
            // Each coordinate goes to the nearest grid line, and halves go to the even multiple.
            // With a grid of 10, 14 gives 10, 16 gives 20, 25 gives 20 and 35 gives 40.
            return new PointF((float)Math.Round(p.X / grid) * grid, (float)Math.Round(p.Y / grid) * grid);
        }

        public Shape GetShapeAt(PointF p)
        {
            // Later shapes are drawn on top, so the last hit is the topmost one.
            return _abstract.Shapes.LastOrDefault(s => s.Hit(new RectangleF(p, SizeF.Empty)));
        }

        public Connector GetConnectorAt(PointF p)
        {
            // Shapes are searched top first, the same way GetShapeAt does. Distances are compared
            // squared, against a radius of 6 graph units.
            foreach (Shape shape in Enumerable.Reverse(_abstract.Shapes))
                foreach (Connector connector in shape.Connectors)
                    if (connector.Visible && connector.ConnectorLocation != ConnectorLocation.Undefined &&
                        RectangularPainter.SquareDistance(connector.Location, p) <= ConnectorHitRadius * ConnectorHitRadius)
                        return connector;
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            PointF p = ToGraph(e.Location);
            MouseDownPoint = p;
            _dragStart = _lastDrag = p;
            Shape shape = GetShapeAt(p);

            if (e.Button == MouseButtons.Left)
            {
                // Resize grips apply only when exactly one shape is selected.
                Shape selected = SelectedShapes.Count == 1 ? SelectedShapes[0] : null;
                Point grip = selected?.ShapeTracker?.Hit(p) ?? new Point(-2, -2);
                Connector connector = GetConnectorAt(p);
                // Priority order is a resize grip, then a connector that can start a connection,
                // then a shape body, then a connection, and last an empty-area rubber band.
                if (selected != null && selected.Resizable && !ReadOnly && grip != new Point(0, 0) && grip != new Point(-2, -2))
                {
                    _resizing = selected;
                    _resizeGrip = grip;
                    _resizeStart = selected.Rectangle;
                }
                else if (connector != null && AllowAddConnection && CanEditStructure && connector.AcceptsOutput)
                {
                    _connectingFrom = connector;
                    _connectingTo = p;
                }
                else if (shape != null)
                {
                    if (!shape.IsSelected)
                    {
                        // Clicking an already selected shape keeps the group so it can be dragged
                        // as one. Control adds a shape to the selection instead of replacing it.
                        if ((ModifierKeys & Keys.Control) == 0) Deselect();
                        SelectShape(shape, true);
                    }

                    _moving = AllowMoveShape && !ReadOnly;
                }
                else
                {
                    Deselect();
                    _selectedConnection = _abstract.Shapes.GetConnections().LastOrDefault(c => c.Hit(p));
                    if (_selectedConnection != null)
                    {
                        _selectedConnection.IsSelected = true;
                        OnSelectionChanged();
                    }
                    else
                    {
                        _rubberBand = new RectangleF(p, SizeF.Empty);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && EnableContextMenu)
            {
                var menu = new ContextMenuStrip();
                if (shape != null)
                {
                    if (!shape.IsSelected)
                    {
                        Deselect();
                        SelectShape(shape, true);
                    }

                    menu.Items.AddRange(shape.MenuItems);
                }
                else
                {
                    menu.Items.Add(new GraphMenuItem(Resources.Paste, (s, a) => Paste()) { Enabled = IsPasteEnabled });
                    menu.Items.Add(new GraphMenuItem(Resources.SelectAll, (s, a) => SelectAll()));
                    menu.Items.Add(new GraphMenuItem(Resources.StepsScope, (s, a) => ShowStepsScopeForm?.Invoke(this, EventArgs.Empty)));
                }

                // The previous menu is disposed before it is replaced.
                ContextMenuStrip?.Dispose();
                ContextMenuStrip = menu;
                menu.Show(this, e.Location);
            }

            // The shape's MouseDown is raised after selection has been handled, so handlers see
            // the updated selection.
            shape?.RaiseMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF p = ToGraph(e.Location);
            if (_connectingFrom != null)
            {
                _connectingTo = p;
            }
            else if (_resizing != null)
            {
                // The rectangle is recomputed from the starting rectangle and the total drag on
                // each move, rather than step by step.
                RectangleF r = _resizeStart;
                float dx = p.X - _dragStart.X, dy = p.Y - _dragStart.Y;
                if (_resizeGrip.X == -1) { r.X += dx; r.Width -= dx; }
                if (_resizeGrip.X == 1) r.Width += dx;
                if (_resizeGrip.Y == -1) { r.Y += dy; r.Height -= dy; }
                if (_resizeGrip.Y == 1) r.Height += dy;
                r.Width = Math.Max(r.Width, _resizing.MinSize.Width);
                r.Height = Math.Max(r.Height, _resizing.MinSize.Height);
                _resizing.Rectangle = r;
            }
            else if (_moving && e.Button == MouseButtons.Left)
            {
                // This live move is step by step and is not recorded. OnMouseUp undoes it and
                // records a single move instead.
                foreach (Shape shape in SelectedShapes) shape.Move(p.X - _lastDrag.X, p.Y - _lastDrag.Y);
                _lastDrag = p;
            }
            else if (_rubberBand.HasValue)
            {
                _rubberBand = RectangleF.FromLTRB(Math.Min(_dragStart.X, p.X), Math.Min(_dragStart.Y, p.Y), Math.Max(_dragStart.X, p.X), Math.Max(_dragStart.Y, p.Y));
            }
            else
            {
                return;
            }

            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            PointF p = ToGraph(e.Location);
            if (_connectingFrom != null)
            {
                Connect(_connectingFrom, GetConnectorAt(p));
                _connectingFrom = null;
            }
            else if (_resizing != null)
            {
                if (_resizing.Rectangle != _resizeStart) _history.Add(new ResizeShapeAction(_resizing, _resizeStart, _resizing.Rectangle));
                _resizing = null;
            }
            else if (_moving)
            {
                List<Shape> selected = SelectedShapes;
                // The shapes go back to where they started, then move again by one snapped offset
                // through MoveShapes so the move can be undone. For example, with a grid of 10, a
                // first shape at 33,40 dragged by 18,4 targets 50,40, an offset of 17,0 for every
                // selected shape.
                foreach (Shape shape in selected) shape.Move(_dragStart.X - _lastDrag.X, _dragStart.Y - _lastDrag.Y);
                PointF target = Snap(new PointF(selected.Count > 0 ? selected[0].X + p.X - _dragStart.X : 0, selected.Count > 0 ? selected[0].Y + p.Y - _dragStart.Y : 0));
                // A click with no movement records nothing.
                if (selected.Count > 0 && p != _dragStart) MoveShapes(selected, new SizeF(target.X - selected[0].X, target.Y - selected[0].Y));
                _moving = false;
            }
            else if (_rubberBand.HasValue)
            {
                foreach (Shape shape in _abstract.Shapes)
                    if (shape.Hit(_rubberBand.Value)) shape.IsSelected = true;
                _rubberBand = null;
                OnSelectionChanged();
            }

            // A move or resize may have pushed shapes past the scroll area, so it is updated here.
            UpdateScrollSize();
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Shape shape = GetShapeAt(ToGraph(e.Location));
            shape?.ShowProperties();
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete) Delete();
            else if (e.Control && e.KeyCode == Keys.Z) Undo();
            else if (e.Control && e.KeyCode == Keys.Y) Redo();
            else if (e.Control && e.KeyCode == Keys.C) Copy();
            else if (e.Control && e.KeyCode == Keys.X) Cut();
            else if (e.Control && e.KeyCode == Keys.V) Paste();
            else if (e.Control && e.KeyCode == Keys.A) SelectAll();
        }

        #endregion
    }
}
